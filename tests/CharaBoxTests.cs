// The chara box and its status cover, opened with the flow manager as the host's `flow` does, over
// the server stand-in, after a login as the title does.
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CharaBoxTests : Stage
	{

		public CharaBoxTests()
		{
			BootAndLogIn();
		}

		private static void Run( string command ){ Host.Program.Run( command, null ); Settle(); }

		private static string Text( string path )
		{
			return GameObject.Find( path ).GetComponentInChildren<UnityEngine.UI.Text>().text;
		}

		private static bool Shown( string path )
		{
			GameObject go = GameObject.Find( path );
			return go != null && go.activeInHierarchy;
		}

		[Fact]
		public void CharaBoxListsTheCharactersByIdAndMarksTheDeckMembers()
		{
			Run( "flow chara_box" );
			Assert.Equal( CcharaBox.Instance.GetParamCount(), GameObject.Find( "chara_box/box/gui/list" ).transform.childCount );
			Assert.Equal( "Mina Lv.1", Text( "chara_box/box/gui/list/row0" ) );
			Assert.Equal( "Mina Lv.3", Text( "chara_box/box/gui/list/row3" ) );
			// Deck 1 holds the students 7, 8 and 9, the first three rows by uniqueID; the one in
			// the slot being edited (0) is not marked, so it can be picked again.
			Assert.Equal( 0, CmenuStatus.SelectDeckGodIdx );
			Assert.False( Shown( "chara_box/box/gui/list/row0/use" ) );
			Assert.True( Shown( "chara_box/box/gui/list/row1/use" ) );
			Assert.True( Shown( "chara_box/box/gui/list/row2/use" ) );
			Assert.False( Shown( "chara_box/box/gui/list/row3/use" ) );
		}

		[Fact]
		public void ATapOpensTheStatusTheChangeButtonTurnsThePageAndBackCloses()
		{
			Run( "flow chara_box" );
			Run( "tap chara_box/box/gui/list/row3" );
			Run( "frames 30" );
			Assert.Equal( 10L, CmenuStatus.SelectGodBoxUniqueID );
			Assert.Equal( "3", Text( "chara_box/chara_status/status/page/lv" ) );
			Assert.Equal( "Quick Step", Text( "chara_box/chara_status/status/page/abi_name0" ) );
			Assert.True( Shown( "chara_box/chara_status/status/page" ) );

			Run( "tap chara_box/chara_status/change/button" );
			Run( "frames 10" );
			Assert.True( Shown( "chara_box/chara_status/profile/page" ) );
			Assert.False( Shown( "chara_box/chara_status/status/page" ) );

			Run( "tap chara_box/chara_status/back" );
			Run( "frames 30" );
			Assert.False( Shown( "chara_box/chara_status/profile/page" ) );
			// The box takes taps again: a long press opens the status of another character.
			Run( "hold chara_box/box/gui/list/row1" );
			Run( "frames 30" );
			Assert.Equal( "1", Text( "chara_box/chara_status/status/page/lv" ) );
			Assert.True( Shown( "chara_box/chara_status/status/page" ) );
		}

		[Fact]
		public void EscapeClosesTheStatusOnceItsLoadsAreDone()
		{
			Run( "flow chara_box" );
			Run( "tap chara_box/box/gui/list/row0" );
			Run( "frames 30" );
			Assert.True( Shown( "chara_box/chara_status/status/page" ) );
			Run( "key Escape" );
			Run( "frames 30" );
			Assert.False( Shown( "chara_box/chara_status/status/page" ) );
		}
	}
}
