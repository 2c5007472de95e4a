// The god box, the chara box, the deck edit and the limit break, each opened with the flow manager
// as the host's `flow` does, over the server stand-in, after a login as the title does.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BoxFlowTests : Stage
	{

		public BoxFlowTests()
		{
			BootAndLogIn();
		}

		/// <summary>
		/// These statics outlive the test instance, so they are reset here before the base
		/// teardown, or the next test would start with a chosen next flow or item category.
		/// </summary>
		public override void Dispose()
		{
			CmenuStatus.NextFlow = eFlowList.non;
			CitemBoxFlow.SetCategory( -1 );
			base.Dispose();
		}

		private static void Run( string command ){ Host.Program.Run( command, null ); Settle(); }

		private static string Text( string path )
		{
			// GameObject.Find returns null for a missing path, so a wrong path ends in a
			// NullReferenceException rather than an empty string.
			return GameObject.Find( path ).GetComponentInChildren<UnityEngine.UI.Text>().text;
		}

		private static string[] Limit()
		{
			// Eight labels in a fixed order: row 0's material name, held count, needed count and
			// cost, then level now and max, then over now and max; for example { "Limit Crystal",
			// "3", "1", "500", "20", "20", "0", "3" }.
			return new[] { "under/name0", "under/num0", "under/need0", "under/cost0", "limit/info/lv_now", "limit/info/lv_max", "limit/info/over_now", "limit/info/over_max" }
				.Select( p => Text( "training_limit/" + p ) ).ToArray();
		}

		private static void BreakLimit()
		{
			// Row 0's button opens the dialog, its first button confirms, and 120 frames run
			// before the caller reads the result.
			Run( "tap training_limit/under/btn0/button" );
			Run( "tap training_limit/dlg/btn0/btn_dlg" );
			Run( "frames 120" );
		}

		[Fact]
		public void GodBoxListsTheGodsAndATapChoosesTheGodForTheNextFlow()
		{
			Run( "flow god_box next training_limit" );
			Assert.Equal( "Aurora Lv.20", Text( "god_box/box/list/row0" ) );
			// One list row per god in the box.
			Assert.Equal( CgodBox.Instance.GetParamCount(), GameObject.Find( "god_box/box/list" ).transform.childCount );

			Run( "tap god_box/box/list/row0" );
			Run( "frames 60" );
			// Row 0 is god 7; with a next flow set, the tap stores the choice and moves on to the
			// limit screen, which then shows that god's material.
			Assert.Equal( 7L, CmenuStatus.SelectGodBoxUniqueID );
			Assert.Equal( "Limit Crystal", Text( "training_limit/under/name0" ) );
		}

		[Fact]
		public void AGodAtTheCapOfTheNextFlowOnlyGetsANoticeAndAPlainTapOpensItsStatus()
		{
			for( int i = 0; i < 3; i++ ){
				// Three of these requests, each settled before the next, leave god 7 where a tap
				// in the box gets only the notice of master text 378 and no selection (0).
				Cserver.RequestGodCompOver( 7, 1, 1 );
				Settle();
			}
			Run( "flow god_box next training_limit" );
			Run( "tap god_box/box/list/row0" );
			Assert.Equal( Cserver.GetMasterTextText( 378L ), Text( "god_box/dlg/text_font" ) );
			Assert.Equal( 0L, CmenuStatus.SelectGodBoxUniqueID );
			Run( "tap god_box/dlg/btn0/btn_dlg" );
			Run( "frames 30" );

			// Without a next flow a tap shows the god's status, and its close button brings the list back.
			Run( "flow god_box next non" );
			// With next flow non the same kind of tap opens the status cover instead of choosing a
			// god.
			Run( "tap god_box/box/list/row1" );
			Assert.Equal( CgodBox.Instance.GetParam( 1 ).name, Text( "god_box/god_status/panel/name" ) );
			Run( "tap god_box/god_status/close" );
			Run( "frames 30" );
			Run( "tap god_box/box/list/row0" );
			Assert.Equal( CgodBox.Instance.GetParam( 0 ).name, Text( "god_box/god_status/panel/name" ) );
		}

		[Fact]
		public void AnOrbFromTheBoxEnteredFromTheOfferingIsSetOnTheGodPickedForIt()
		{
			Run( "flow god_box next training_offering" );
			Run( "tap god_box/box/list/row0" );
			Run( "frames 60" );
			Run( "flow item_box from training_offering" );
			// Opened again over itself, the box still lists the orbs.
			Run( "flow item_box from training_offering" );
			Run( "tap item_box/box/items/item_set[2]" );
			Run( "tap item_box/dlg/btn1/btn_dlg" );
			Run( "frames 60" );
			Assert.Contains( "/api/orb/set SUCCESS", _log.ToString() );
			// God 7 is the one row 0 chose, so the orb id 303 lands in its first gem slot.
			Assert.Equal( 303L, CgodBox.Instance.GetParam( 7L ).gemID[ 0 ] );
		}

		[Fact]
		public void LimitBreakShowsTheMaterialAndCostThenSpendsThemOnYes()
		{
			CmenuStatus.SelectGodBoxUniqueID = 7;
			uint money = CuserStatus.GetUserData().money;
			Run( "flow training_limit" );
			// Before the break: 3 held, 1 needed, cost 500, level cap 20, over 0 of 3.
			Assert.Equal( new[] { "Limit Crystal", "3", "1", "500", "20", "20", "0", "3" }, Limit() );

			BreakLimit();
			Assert.Equal( 1, CgodBox.Instance.GetParam( 7L ).over );
			// After one break: held 3 to 2, cost 500 to 1000, level cap 20 to 25, over 0 to 1.
			Assert.Equal( new[] { "Limit Crystal", "2", "1", "1000", "20", "25", "1", "3" }, Limit() );
			// The money taken is the 500 shown before the break, not the 1000 shown after it.
			Assert.Equal( money - 500, CuserStatus.GetUserData().money );
			Assert.Equal( 2, CitemBox.Instance.GetItemNum( 130002 ) );
		}

		[Fact]
		public void EachLimitBreakTakesOnlyThePressedRowsMaterialsAndThatBreaksCost()
		{
			// Blaze breaks with Limit Crystal x2 (row 0) or Training Stone x2 (row 1).
			CmenuStatus.SelectGodBoxUniqueID = 8;
			uint money = CuserStatus.GetUserData().money;
			Run( "flow training_limit" );
			BreakLimit();
			// Row 0 took two Limit Crystals (3 to 1) and left the Training Stones at 10.
			Assert.Equal( new[] { 1, 10 }, new[] { CitemBox.Instance.GetItemNum( 130002 ), CitemBox.Instance.GetItemNum( 130001 ) } );
			Run( "tap training_limit/under/btn1/button" );
			Run( "tap training_limit/dlg/btn0/btn_dlg" );
			Run( "frames 120" );
			// Row 1 then took two Training Stones (10 to 8) and no crystals; the two breaks
			// together cost 3000.
			Assert.Equal( new[] { 1, 8 }, new[] { CitemBox.Instance.GetItemNum( 130002 ), CitemBox.Instance.GetItemNum( 130001 ) } );
			Assert.Equal( 2, CgodBox.Instance.GetParam( 8L ).over );
			Assert.Equal( money - 3000, CuserStatus.GetUserData().money );
		}

		[Fact]
		public void TheSecondRowBreaksWithItsMaterialWhenTheFirstHasNoIcon()
		{
			// With row 0's material given no icon, row 1 must still break with its own material:
			// crystals stay at 3 and stones go from 10 to 8.
			Cserver.GetMasterItem( 130002 ).iconFileId = 0;
			CmenuStatus.SelectGodBoxUniqueID = 8;
			Run( "flow training_limit" );
			Run( "tap training_limit/under/btn1/button" );
			Run( "tap training_limit/dlg/btn0/btn_dlg" );
			Run( "frames 120" );
			Assert.Equal( new[] { 3, 8 }, new[] { CitemBox.Instance.GetItemNum( 130002 ), CitemBox.Instance.GetItemNum( 130001 ) } );
			Assert.Equal( 1, CgodBox.Instance.GetParam( 8L ).over );
		}

		[Fact]
		public void LimitBreakToTheCapReturnsToThePreviousFlowAndAtTheCapOnlyANoticeShows()
		{
			CmenuStatus.SelectGodBoxUniqueID = 7;
			Run( "flow training_limit" );
			BreakLimit();
			BreakLimit();
			// After two breaks god 7 is below the cap, so the limit screen is still open.
			Assert.NotNull( UnityEngine.Object.FindObjectOfType<CtrainingLimit>() );
			BreakLimit();
			Assert.Equal( 3, CgodBox.Instance.GetParam( 7L ).over );
			// The third break reaches the cap of 3, and the screen closes on its own.
			Assert.Null( UnityEngine.Object.FindObjectOfType<CtrainingLimit>() );

			// Opened again at the cap, a push only shows the notice and sends nothing.
			Run( "flow training_limit" );
			Run( "tap training_limit/under/btn0/button" );
			Assert.Equal( Cserver.GetMasterTextText( 378L ), Text( "training_limit/dlg/text_font" ) );
			Run( "tap training_limit/dlg/btn0/btn_dlg" );
			// The notice alone does not change the over count.
			Assert.Equal( 3, CgodBox.Instance.GetParam( 7L ).over );
		}
	}
}
