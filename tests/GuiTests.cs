// The GUI foundation through the first commit's widgets, built from their prefabs in Resources.
using System;
using System.IO;
using mt.ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>A fresh player and device folder, without the server.</summary>
	public abstract class GuiStage : IDisposable
	{
		protected GuiStage()
		{
			StandInPlayer.Reset();
			StandInSettings.DataPath = Path.Combine( Path.GetTempPath(), "standin-tests", Guid.NewGuid().ToString( "N" ) );
		}

		/// <summary>Loads a prefab and instantiates it, as the program does.</summary>
		protected static T Make<T>( string path ) where T : Component
		{
			// The component is looked up only on the instance's root object, not on its children.
			return UnityEngine.Object.Instantiate( Resources.Load<GameObject>( path ) ).GetComponent<T>();
		}

		/// <summary>Runs up to n frames until the condition holds; true if it did.</summary>
		protected static bool Within( int n, Func<bool> condition )
		{
			// The condition is tested after each frame, never before the first one. A condition
			// that is already true still costs one frame, and n of 0 returns false without running
			// any frame.
			for( int i = 0; i < n; i++ ){
				StandInPlayer.Frame();
				if( condition() ) return true;
			}
			return false;
		}

		protected static void Tap( GameObject target )
		{
			// A frame passes between pointer down and pointer up. The effect of the release shows
			// only in later frames, which is why the tests poll with Within after tapping.
			StandInPlayer.PointerDown( target );
			StandInPlayer.Frame();
			StandInPlayer.PointerUp( target );
		}

		public virtual void Dispose()
		{
			// Any exception the player recorded during the test fails it here, before the reset
			// wipes the record.
			Assert.Empty( StandInPlayer.Exceptions );
			StandInPlayer.Reset();
		}
	}

	public class GuiTests : GuiStage
	{
		/// <summary>The item box with n items, opened behind an input gate.</summary>
		private CguiItemBox OpenBox( int n, out CmtUIEventSystem gate )
		{
			CguiItemBox box = Make<CguiItemBox>( "gui/item/item_box" );
			gate = new GameObject( "input" ).AddComponent<CmtUIEventSystem>();
			// The gate is attached before the box is sized and opened. The two frames at the end
			// let the opening finish.
			box.SetEventSystem( gate );
			box.InitSetObjectNum( n );
			box.Open();
			StandInPlayer.Frames( 2 );
			return box;
		}

		/// <summary>
		/// Item icons start at child entry 3, so slot i is entry 3 + i.
		/// </summary>
		private static GameObject Slot( CguiItemBox box, int slot ){ return box.ChildInfoArray[ 3 + slot ].gui.gameObject; }

		[Fact]
		public void CguiAeOpensReachesIdleClosesAndHides()
		{
			CguiCoDlgConv dlg = Make<CguiCoDlgConv>( "gui/common/dlg_conv" );
			// The art is blank; the test gives the open and close clips six frames each.
			JsonUtility.FromJsonOverwrite( "{\"_clips\":[{\"name\":\"open\",\"frameNum\":6},{\"name\":\"close\",\"frameNum\":6}]}", dlg.GetAe() );
			StandInPlayer.Frame();
			// Before Open, one frame leaves the dialog inactive.
			Assert.False( dlg.gameObject.activeSelf );

			dlg.Open();
			StandInPlayer.Frames( 3 );
			// Three frames into the six-frame open clip the state is still open. It reaches idle
			// within five more frames.
			Assert.Equal( eGuiState.open, dlg.GetState() );
			Assert.True( Within( 5, () => dlg.GetState() == eGuiState.idle ) );

			dlg.Close();
			StandInPlayer.Frames( 3 );
			Assert.Equal( eGuiState.close, dlg.GetState() );
			// The dialog stays active while the close clip plays, and it is deactivated only once
			// the state returns to non.
			Assert.True( dlg.gameObject.activeSelf );
			Assert.True( Within( 5, () => dlg.GetState() == eGuiState.non ) );
			Assert.False( dlg.gameObject.activeSelf );
		}

		[Fact]
		public void TapComesOutOfGetPushBtnOnlyWhileTheGateIsEnabled()
		{
			CmtUIEventSystem gate;
			CguiItemBox box = OpenBox( 12, out gate );

			Tap( Slot( box, 2 ) );
			Assert.True( Within( 5, () => box.GetPushBoxIdx() == 2 ) );

			gate.Enabled = false;
			Tap( Slot( box, 2 ) );
			// With the gate disabled, the same tap yields no push (-1) for ten frames.
			Assert.False( Within( 10, () => box.GetPushBoxIdx() != -1 ) );
		}

		[Fact]
		public void LongPressComesOutOfGetLongPressBtnAndItsReleaseIsNoPush()
		{
			CmtUIEventSystem gate;
			CguiItemBox box = OpenBox( 12, out gate );

			StandInPlayer.PointerDown( Slot( box, 4 ) );
			// Holding gives no press for the first ten frames and reports one within the next
			// five, so a long press is recognised somewhere between frame 11 and frame 15 of the
			// hold.
			Assert.False( Within( 10, () => box.GetPressBoxIdx() != -1 ) );
			Assert.True( Within( 5, () => box.GetPressBoxIdx() == 4 ) );
			StandInPlayer.PointerUp( Slot( box, 4 ) );
			// Releasing after a long press is not also reported as a push.
			Assert.False( Within( 10, () => box.GetPushBoxIdx() != -1 ) );
		}

		[Fact]
		public void ItemBoxClonesItsIconTemplateAndShowsOnlyItsItems()
		{
			CmtUIEventSystem gate;
			CguiItemBox box = OpenBox( 12, out gate );

			// The box holds 44 child entries, 40 of them item-icon clones parented under "items".
			// Only the first n icons (here 12) are active.
			Assert.Equal( 44, box.GetChildInfoCount() );
			Transform items = box.transform.Find( "items" );
			for( int i = 0; i < 40; i++ ){
				CguiObject icon = box.ChildInfoArray[ 3 + i ].gui;
				Assert.IsType<CguiCoItemSet>( icon );
				Assert.Equal( "item_set", icon.gameObject.name );
				Assert.Same( items, icon.transform.parent );
				Assert.Equal( i < 12, icon.gameObject.activeSelf );
			}
		}

		[Fact]
		public void ScrolledBoxCountsItsButtonsFromTheRowAtItsOffset()
		{
			CmtUIEventSystem gate;
			CguiItemBox box = OpenBox( 40, out gate );

			box.Offset = 130f;
			StandInPlayer.Frame();
			// An offset of 130 puts display index 5 at the top.
			Assert.Equal( 5, box.GetDispInfoStartIdx() );
			// With 40 items and a start of 5, slot 35 would be item 40, which does not exist, so
			// that slot is hidden.
			Assert.False( Slot( box, 35 ).activeSelf );

			Tap( Slot( box, 5 ) );
			// A pushed index is the slot plus the display start: slot 5 plus 5 gives 10.
			Assert.True( Within( 5, () => box.GetPushBoxIdx() == 10 ) );
		}

		[Fact]
		public void CeffectManagerPlaysAndKillsAnEffect()
		{
			CeffectManager.Initialize( "system/effectManager" );
			CeffectManager mgr = CeffectManager.Instance;
			int id = mgr.Play( Resources.Load<GameObject>( "effect/gacha_result" ), 0f, 0 );
			StandInPlayer.Frames( 2 );
			Assert.True( mgr.IsPlay( id ) );
			// Playing the effect puts one instance under the manager, and the returned id keeps
			// reporting as playing.
			Assert.Equal( 1, mgr.transform.childCount );

			mgr.Kill( id );
			StandInPlayer.Frame();
			Assert.False( mgr.IsPlay( id ) );
			// Kill removes the instance within one frame.
			Assert.Equal( 0, mgr.transform.childCount );
		}

		[Fact]
		public void StoppedEffectEndsByItselfAndFreesItsSlot()
		{
			CeffectManager.Initialize( "system/effectManager" );
			CeffectManager mgr = CeffectManager.Instance;
			GameObject res = Resources.Load<GameObject>( "effect/gacha_result" );
			int id = mgr.Play( res, 0f, 0 );
			StandInPlayer.Frames( 2 );

			mgr.Stop( id );
			// Stop lets the effect finish by itself within three frames. After that its id is
			// free, and the next Play hands out the same id again.
			Assert.True( Within( 3, () => mgr.transform.childCount == 0 ) );
			Assert.False( mgr.IsPlay( id ) );
			Assert.Equal( id, mgr.Play( res, 0f, 0 ) );
		}

		[Fact]
		public void CfontAlphaReflectionWritesTheAlphaIntoColourTags()
		{
			CfontObject font = Make<CfontObject>( "gui/common/font" );
			font.SetText( "<color=#ff0000>red</color> <color=\"#00FF00ff\">green</color>" );
			font.SetAlphaReflection( true );
			font.SetColor( new Color( 1f, 1f, 1f, 0.5f ) );
			StandInPlayer.Frame();
			// The colour's alpha is scaled by 255 and truncated: 0.5 gives 127.5, which becomes
			// 7f. It is appended to a six-digit tag, replaces the alpha of an eight-digit one, and
			// works with or without quotes.
			Assert.Equal( "<color=#ff00007f>red</color> <color=\"#00FF007f\">green</color>", font.GetText() );

			font.SetColor( new Color( 1f, 1f, 1f, 0.05f ) );
			StandInPlayer.Frame();
			// 0.05 × 255 = 12.75, which truncates to 12, written as 0c.
			Assert.Equal( "<color=#ff00000c>red</color> <color=\"#00FF000c\">green</color>", font.GetText() );
		}

		[Fact]
		public void CfontMessageRevealsOneCharacterAnIntervalPastItsTags()
		{
			CfontMessage msg = Make<CfontMessage>( "gui/common/font_message" );
			msg.SetText( "<b>abcd</b>ef" );
			msg.Play();
			StandInPlayer.Frames( 3 );
			// Nothing shows for the first three frames. The fourth reveals "a" together with its
			// closing tag, so the markup shown stays balanced.
			Assert.Equal( "", msg.GetFontObject().GetText() );
			StandInPlayer.Frame();
			Assert.Equal( "<b>a</b>", msg.GetFontObject().GetText() );
			Assert.True( msg.IsLengthUpdate() );

			// Within twenty frames the whole text, tags included, is on show and the message
			// reports its end.
			Assert.True( Within( 20, () => msg.IsEnd() ) );
			Assert.Equal( "<b>abcd</b>ef", msg.GetFontObject().GetText() );
		}

		[Fact]
		public void CfontMessageWithNoTextEndsAtOnce()
		{
			CfontMessage msg = Make<CfontMessage>( "gui/common/font_message" );
			msg.GetFontObject().SetText( "old" );
			msg.SetText( "" );
			msg.Play();
			// Empty text ends the message at once with no frames played, and the text left over
			// from before is cleared.
			Assert.True( msg.IsEnd() );
			Assert.Equal( "", msg.GetFontObject().GetText() );
		}
	}
}
