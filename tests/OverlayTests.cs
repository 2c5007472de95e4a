// The battle overlays (CguiPool users, built from their prefabs as the battle scene would), the
// event window's widgets and the training display.
using System.Collections.Generic;
using System.Linq;
using mt.ae;
using mt.ui;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class OverlayTests : GuiStage
	{
		public OverlayTests()
		{
			// The battle scene's cameras, which are not in this build: the 3D and the 2D view alike.
			CwtsCtrl.SetCamera3D( new GameObject( "cam3d" ).AddComponent<Camera>() );
			// The 2D camera list is sized for two, and the camera goes into entry 1.
			CwtsCtrl.InitCamera2D( 2 );
			CwtsCtrl.SetCamera2D( 1, new GameObject( "cam2d" ).AddComponent<Camera>() );
		}

		/// <summary>An object on the field at a point, with its serialized state.</summary>
		private static Cobject Obj( int id, float x, float y, string state = "" )
		{
			GameObject go = new GameObject( "obj" + id );
			// The object is created inactive, so that its id and extra state are written in before
			// its Awake runs on activation.
			go.SetActive( false );
			Cobject obj = go.AddComponent<Cobject>();
			// The state string starts with a comma because it is spliced into the same JSON object
			// as the id.
			JsonUtility.FromJsonOverwrite( "{\"_objectID\":" + id + state + "}", obj );
			go.transform.localPosition = new Vector3( x, y, 0f );
			go.SetActive( true );
			return obj;
		}

		/// <summary>
		/// z is dropped, so placements are compared on x and y only.
		/// </summary>
		private static Vector3 Pos( Transform t ){ Vector3 p = t.localPosition; p.z = 0f; return p; }

		private static CmtAELayer Layer( CguiAe gui, int idx ){ return gui.GetAe().GetLayer( idx ); }

		/// <summary>The name of the sprite a layer shows (the layer keeps it in a serialized field).</summary>
		private static string Sprite( CguiAe gui, int idx )
		{
			// The sprite sits in a private field of the layer, so it is read through reflection.
			Sprite sprite = (Sprite)typeof(CmtAELayer).GetField( "_sprite", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic ).GetValue( Layer( gui, idx ) );
			return sprite == null ? null : sprite.name;
		}

		[Fact]
		public void LinkFollowsItsTwoObjectsAndClosesWhenOneGoes()
		{
			Obj( 1, 0f, 0f );
			Cobject chara = Obj( 2, 200f, 100f );
			ClinkManager link = Make<ClinkManager>( "system/linkManager" );
			StandInPlayer.Frame();
			Assert.True( link.Create( 1, 2 ) );
			// A pair counts as one link whichever way round it is given, so the reverse pair is
			// refused while the first link exists.
			Assert.False( link.Create( 2, 1 ) );
			StandInPlayer.Frame();
			Transform line = link.transform.GetChild( 0 );
			// The line sits at the midpoint of (0,0) and (200,100), which is (100,50).
			Assert.Equal( new Vector3( 100f, 50f, 0f ), Pos( line ) );

			chara.SetPosition( new Vector3( 512f, 0f, 0f ) );
			StandInPlayer.Frame();
			Assert.Equal( new Vector3( 256f, 0f, 0f ), Pos( line ) );
			// Between (0,0) and (512,0) the midpoint is (256,0), and the 512-unit span gives an x
			// scale of 2.
			Assert.Equal( 2f, line.localScale.x, 3 );

			// Gone at the end of the frame; the link closes on the next, and its slot is free after.
			Object.Destroy( chara.gameObject );
			StandInPlayer.Frames( 3 );
			Assert.False( line.gameObject.activeSelf );
			// Once the link has closed, the reverse pair is accepted into the freed slot.
			Assert.True( link.Create( 2, 1 ) );
		}

		[Fact]
		public void LockMarkSitsOnItsObject()
		{
			Cobject enemy = Obj( 5, 120f, 80f );
			ClockManager lockMgr = Make<ClockManager>( "system/lockManager" );
			StandInPlayer.Frame();
			lockMgr.Lock( 5, new Vector3( 0f, 30f, 0f ), false );
			lockMgr.Lock( 5, new Vector3( 0f, 30f, 0f ), false );
			// Locking the same object twice keeps a single lock.
			Assert.Equal( 1, lockMgr.GetLockCount() );

			enemy.SetPosition( new Vector3( -40f, 10f, 0f ) );
			StandInPlayer.Frame();
			Transform mark = lockMgr.transform.GetChild( 0 );
			Assert.True( mark.gameObject.activeSelf );
			// The mark sits at the object's position plus the lock's offset: (-40,10) + (0,30) =
			// (-40,40).
			Assert.Equal( new Vector3( -40f, 40f, 0f ), Pos( mark ) );
			Assert.Equal( new Vector3( -40f, 40f, 0f ), lockMgr.GetLockPosition( 0 ) );
		}

		[Fact]
		public void WeakGaugeShowsItsObjectsHpRate()
		{
			// The hp pairs are 900/1000 and 30/120. The gauge shows 0.25, which is the second pair
			// (30/120), not 0.9 from the first.
			Cobject enemy = Obj( 7, 0f, 0f, ",\"_hp\":[900,30],\"_hpMax\":[1000,120],\"_drawWeak\":[true]" );
			CmarkerManager marker = Make<CmarkerManager>( "system/markerManager" );
			StandInPlayer.Frame();
			marker.SetDraw( true );
			marker.AttachObject( 7, 0 );
			StandInPlayer.Frame();
			CguiGaWeak gauge = marker.transform.GetChild( 0 ).GetComponent<CguiGaWeak>();
			Assert.True( gauge.gameObject.activeSelf );
			Assert.Equal( 0.25f, Layer( gauge, 0 ).transform.localScale.x );
			Assert.Equal( 1f, Layer( gauge, 1 ).transform.localScale.x );
			marker.StartAnim( true );
			// Layer 1 stays full until StartAnim(true), which sets it straight to the same 0.25.
			Assert.Equal( 0.25f, Layer( gauge, 1 ).transform.localScale.x );

			// The region is broken: its gauge closes and its slot is freed.
			JsonUtility.FromJsonOverwrite( "{\"_hp\":[900,0]}", enemy );
			StandInPlayer.Frame();
			// The gauge closes within a frame of the second hp value reaching 0.
			Assert.False( gauge.gameObject.activeSelf );
		}

		[Fact]
		public void TrustHeartFliesToItsEndPointAndEnds()
		{
			CtrustEffManager trust = Make<CtrustEffManager>( "system/trustEffManager" );
			StandInPlayer.Frame();
			trust.Create( Vector3.zero, new Vector3( 0f, 415f, 0f ), 5 );
			Transform heart = trust.transform.GetChild( 0 );
			StandInPlayer.Frames( 5 );
			Assert.False( trust.IsEnd() );
			// Five frames in, the heart is partway along, strictly between the start and the end.
			Assert.InRange( heart.localPosition.y, 1f, 399f );

			Assert.True( Within( 120, () => trust.IsEnd() ) );
			// When the effect ends, the heart rests at y 400 and is hidden.
			Assert.Equal( new Vector3( 0f, 400f, 0f ), heart.localPosition );
			Assert.False( heart.gameObject.activeSelf );
		}

		[Fact]
		public void WindowBottomsArrowsPageOnlyWhereThereIsAPage()
		{
			CguiIEWwindowBottom bottom = Make<CguiIEWwindowBottom>( "gui/event/window_bottom" );
			bottom.SetEventSystem( new GameObject( "input" ).AddComponent<CmtUIEventSystem>() );
			StandInPlayer.Frame();
			bottom.SetType( CguiIEWwindowBottom.eType.ranking );
			// The left arrow is off and the right arrow is on, as the sprites checked below show.
			bottom.SetArrow( false, true );
			bottom.Open();
			StandInPlayer.Frame();
			CguiAe left = bottom.ChildInfoArray[ 0 ].gui as CguiAe, right = bottom.ChildInfoArray[ 1 ].gui as CguiAe;
			Assert.Equal( "gui/event/mae_off", Sprite( left, 0 ) );
			Assert.Equal( "gui/event/tugi_on", Sprite( right, 0 ) );

			Tap( right.gameObject );
			Assert.True( Within( 5, () => bottom.GetMenuCtrl().GetPushBtn() == (int)CguiIEWwindowBottom.eBtn.arrowR ) );
			Tap( left.gameObject );
			// Tapping the arrow that is off reports no push for ten frames.
			Assert.False( Within( 10, () => bottom.GetMenuCtrl().GetPushBtn() != -1 ) );
		}

		/// <summary>
		/// Reads the text of the font at the given index of the component's font control.
		/// </summary>
		private static string Text( Component gui, int font ){ return gui.GetComponent<CfontCtrl>().GetFontObject( font ).GetText(); }

		[Fact]
		public void RewardSetShowsItsRewardsWithOneTitleAGoal()
		{
			CguiIEWrewardSet set = Make<CguiIEWrewardSet>( "gui/event/reward_set" );
			StandInPlayer.Frame();
			Sprite icon = Resources.Load<Sprite>( "file/9001" );
			set.InitSetObjectNum( 3 );
			set.SetInfo( 0, 100, 2, icon, 101, true, "Stone", "A stone", -1, -1 );
			set.SetInfo( 1, 100, 1, icon, 102, false, "Drink", "A drink", -1, -1 );
			// This reward uses -1 where the others give a point value, and 1 and 10 where they
			// give -1. It is the one shown below as a rank range.
			set.SetInfo( 2, -1, 5, icon, 103, false, "Coin", "Coins", 1, 10 );
			for( int i = 0; i < 3; i++ ) set.SetIconParam( i, 0, (int)CguiCoIcnAll.eIconType.item );
			set.SetSize();
			set.UpdateInfo();
			StandInPlayer.Frame();

			// The first item child is the row kept above the list; the rewards follow it.
			CguiIEWrewardIcn[] rows = new CguiIEWrewardIcn[ 3 ];
			// The reward rows start at child entry 5.
			for( int i = 0; i < 3; i++ ) rows[ i ] = (CguiIEWrewardIcn)set.ChildInfoArray[ 5 + i ].gui;
			Assert.Equal( new[] { "Stone", "Drink", "Coin" }, System.Array.ConvertAll( rows, r => Text( r, 0 ) ) );
			Assert.Equal( "100pt達成", Text( rows[ 0 ].ChildInfoArray[ 1 ].gui, 0 ) );
			Assert.Equal( "1位 ～ 10位", Text( rows[ 2 ].ChildInfoArray[ 1 ].gui, 0 ) );
			Assert.Equal( "2", Text( ((CguiCoIcnAll)rows[ 0 ].ChildInfoArray[ 0 ].gui).GetIconItem(), 0 ) );
			// Title bar: shown for a new goal only; stamp: on the claimed reward only.
			Assert.Equal( new[] { true, false, true }, System.Array.ConvertAll( rows, r => Layer( r, 0 ).gameObject.activeSelf ) );
			Assert.Equal( new[] { true, false, false }, System.Array.ConvertAll( rows, r => Layer( r, 1 ).gameObject.activeSelf ) );
		}

		[Fact]
		public void TrainingDisplayShowsItsGodAndName()
		{
			CguiTrCmnDspChara dsp = Make<CguiTrCmnDspChara>( "gui/training/dsp_chara" );
			StandInPlayer.Frame();
			dsp.SetGodElement( Resources.Load<Sprite>( "file/5001" ) );
			dsp.SetGodInfo( "Aurora", "aurora", 3, true );
			dsp.SetGodSprite( Resources.Load<Sprite>( "file/101" ) );
			dsp.SetCharaName( "Mia" );

			CguiAe name = (CguiAe)dsp.ChildInfoArray[ 0 ].gui;
			Assert.Equal( "Aurora", Text( name, 0 ) );
			Assert.Equal( "aurora", Text( name, 1 ) );
			Assert.Equal( "file/5001", Sprite( name, 0 ) );
			// Star layers 2 to 6: with 3 passed in, the first three show and the last two are
			// hidden.
			Assert.Equal( new[] { true, true, true, false, false }, System.Array.ConvertAll( new[] { 2, 3, 4, 5, 6 }, i => Layer( name, i ).gameObject.activeSelf ) );
			Assert.Equal( "gui/training/star_red", Sprite( name, 2 ) );
			Assert.Equal( "file/101", Sprite( (CguiAe)dsp.ChildInfoArray[ 2 ].gui, 0 ) );
			Assert.False( dsp.IsNullGodSpr() );
			Assert.Equal( "Mia", Text( dsp.ChildInfoArray[ 1 ].gui, 0 ) );
		}
	}

	public class EventWindowTests : Stage
	{
		[Fact]
		public void RankingSetShowsTheRowsItIsGivenFromItsScrollIndex()
		{
			BootAndLogIn();
			// This class builds on Stage rather than GuiStage, so the prefab is loaded and
			// instantiated here directly.
			CguiIEWrankingSet set = Object.Instantiate( Resources.Load<GameObject>( "gui/event/ranking_set" ) ).GetComponent<CguiIEWrankingSet>();
			StandInPlayer.Frame();
			List<CrankingData> list = new List<CrankingData>();
			for( int i = 0; i < 8; i++ ){
				list.Add( new CrankingData { name = "Player" + i, rank = 10 + i, ranking = i + 1, point = 1000 - i * 100,
					gp = CgodBox.Instance.GetParam( 0 ), cp = CcharaBox.Instance.GetParam( 0 ), rui = new long[] { 1, 2 } } );
			}
			// Scroll index 2 makes the first row show the third entry: ranking 3, Player2, rank
			// 12, and 1000 − 2 × 100 = 800pt.
			set.SetPlayerList( list, 2 );
			set.Open();
			StandInPlayer.Frame();

			// The six rows (five shown, one sliding in) from the third entry on.
			CguiIEWplayerData row = (CguiIEWplayerData)set.ChildInfoArray[ 3 ].gui;
			CfontCtrl fonts = row.GetComponent<CfontCtrl>();
			Assert.Equal( new[] { "3", "Player2", "Rank 12", "800pt" }, new[] { 0, 1, 2, 3 }.Select( i => fonts.GetFontObject( i ).GetText() ) );
			int stars = Cserver.GetMasterRarity( CgodBox.Instance.GetParam( 0 ).godRarityID ).starNum;
			// The number of active star layers (2 to 6) equals the star count of the god's rarity.
			Assert.Equal( stars, new[] { 2, 3, 4, 5, 6 }.Count( i => row.GetAe().GetLayer( i ).gameObject.activeSelf ) );
			// With a two-entry rui array on every row, layers 7 and 8 show and layer 9 does not.
			Assert.Equal( new[] { true, true, false }, new[] { 7, 8, 9 }.Select( i => row.GetAe().GetLayer( i ).gameObject.activeSelf ) );
			// Entry 8 is the sixth row, five rows below entry 3. It shows list entry 2 + 5 = 7,
			// whose ranking is 8.
			Assert.Equal( "8", ((CguiIEWplayerData)set.ChildInfoArray[ 8 ].gui).GetComponent<CfontCtrl>().GetFontObject( 0 ).GetText() );
		}
	}
}
