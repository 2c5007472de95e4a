// The item menu (CitemMenu) and its usable-item dialog, opened as the host's `flow` does, with the
// player logged in as the title does.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests : Stage
	{

		public MenuTests()
		{
			BootAndLogIn();
		}

		public override void Dispose()
		{
			CitemBox.Terminate();
			// The box flow keeps its category in a static until its Term; no later test inherits it.
			CitemBoxFlow.SetCategory( -1 );
			base.Dispose();
		}


		private static void Flow( string name ){ Host.Program.Run( "flow " + name, null ); Settle(); }

		private static void Tap( GameObject button )
		{
			StandInPlayer.PointerDown( button );
			StandInPlayer.Frame();
			StandInPlayer.PointerUp( button );
			Settle();
			StandInPlayer.Frames( 5 );
			Settle();
		}

		private static string Text( Transform t, string font ){ return t.Find( font ).GetComponentInChildren<UnityEngine.UI.Text>().text; }

		private static Transform[] MenuRows()
		{
			return GameObject.Find( "item_menu/menu/rows" ).GetComponentsInChildren<CguiChangeSprite>().Select( r => r.transform ).ToArray();
		}

		private static Transform[] ItemRows()
		{
			return GameObject.Find( "item_menu/dlg/list/rows" ).GetComponentsInChildren<CguiImInfo>().Select( r => r.transform ).ToArray();
		}

		[Fact]
		public void TheFirstRowOpensTheUsableItemsAndUsingOneSpendsItOnTheServer()
		{
			Flow( "item_menu" );
			Assert.Equal( new[] { "消耗道具", "輔助道具", "禮物", "訓練素材", "寶珠" }, MenuRows().Take( 5 ).Select( r => Text( r, "title" ) ) );

			Tap( MenuRows()[ 0 ].gameObject );
			// The usable kinds the box holds, in the menu's order; only the drink may be used.
			Transform[] rows = ItemRows();
			Assert.Equal( new[] { "Summon Ticket", "Old Key", "Stamina Drink" }, rows.Take( 3 ).Select( r => Text( r, "name" ) ) );
			Assert.False( rows[ 0 ].Find( "use" ).gameObject.activeSelf );
			Assert.Equal( "2", Text( rows[ 2 ], "icon/item_set/num" ) );

			Log();
			Tap( rows[ 2 ].Find( "use/button" ).gameObject );
			Assert.Contains( "Stamina Drink\n使用しますか？", Host.Program.Dump() );
			Tap( GameObject.Find( "item_menu/dlg_conv/btn1/btn_dlg" ) );
			StandInPlayer.Frames( 30 );
			Settle();
			string log = Log();
			Assert.Contains( "/api/item/use_item", log );
			// Items such as this one change stamina, so it is fetched again.
			Assert.Contains( "/api/stamina/detail", log );
			Assert.Equal( 1, CitemBox.Instance.GetItemNum( 80001 ) );
			Assert.Equal( "1", Text( ItemRows()[ 2 ], "icon/item_set/num" ) );
		}

		[Fact]
		public void TwentyUsableItemsMakeTwoPagesAndPagingOnComesBackToTheFirst()
		{
			Flow( "item_menu" );
			Tap( MenuRows()[ 0 ].gameObject );
			// The player holds twenty usable kinds.
			Transform under = GameObject.Find( "item_menu/dlg/list/under" ).transform;
			Assert.Equal( "1 / 2", Text( under, "page" ) );
			Tap( under.Find( "right/button" ).gameObject );
			Assert.Equal( "2 / 2", Text( under, "page" ) );
			Tap( under.Find( "right/button" ).gameObject );
			Assert.Equal( "1 / 2", Text( under, "page" ) );
			Assert.Equal( "Summon Ticket", Text( ItemRows()[ 0 ], "name" ) );
		}

		[Fact]
		public void DecliningTheUseSendsNothingAndTheCloseButtonGoesBackToTheMenu()
		{
			Flow( "item_menu" );
			Tap( MenuRows()[ 0 ].gameObject );
			Tap( ItemRows()[ 2 ].Find( "use/button" ).gameObject );
			Log();
			Tap( GameObject.Find( "item_menu/dlg_conv/btn0/btn_dlg" ) );
			StandInPlayer.Frames( 30 );
			Settle();
			Assert.DoesNotContain( "/api/item/use_item", Log() );
			Assert.Equal( 2, CitemBox.Instance.GetItemNum( 80001 ) );

			Tap( GameObject.Find( "item_menu/dlg/list/under/end" ) );
			StandInPlayer.Frames( 30 );
			Assert.Null( GameObject.Find( "item_menu/dlg/list/rows" ) );
			Assert.NotNull( GameObject.Find( "item_menu/menu/rows" ) );
			// The menu takes presses again: the next row goes to the box.
			Tap( MenuRows()[ 1 ].gameObject );
			StandInPlayer.Frames( 60 );
			Settle();
			Assert.Contains( "CitemMenu: EndProc item_box", Log() );
		}

		[Fact]
		public void TheOtherRowsHandTheirCategoryToTheItemBox()
		{
			Flow( "item_menu" );
			// The host's tap path names the fourth row of the shared name.
			Host.Program.Run( "tap item_menu/menu/rows/menu_row[3]", null );
			StandInPlayer.Frames( 60 );
			Settle();
			string log = Log();
			Assert.Contains( "CitemMenu: EndProc item_box", log );
			Assert.Contains( "CitemBoxFlow: Begin", log );
			// Category 3 is the training materials: the stones, the crystals and the shards.
			string dump = Host.Program.Dump();
			Assert.Contains( "item_box/box/items/item_set/num/font(Clone): 10\n", dump );
			Assert.Contains( "item_box/box/items/item_set[1]/num/font(Clone): 3\n", dump );
			Assert.Contains( "item_box/box/items/item_set[2]/num/font(Clone): 2\n", dump );
			Assert.DoesNotContain( "item_set[3]", dump );
		}

		/// <summary>The orb box, as the menu's orb row opens it.</summary>
		private static Transform OrbBox()
		{
			Flow( "item_menu" );
			Tap( MenuRows()[ 4 ].gameObject );
			StandInPlayer.Frames( 60 );
			Settle();
			return GameObject.Find( "item_box" ).transform;
		}

		[Fact]
		public void TheOrbBoxCountsTheOrbsAgainstThePlayersMaximum()
		{
			Transform box = OrbBox();
			Assert.Equal( new[] { "4", "50" }, new[] { "num", "max" }.Select( f => Text( box.Find( "offering/count" ), f ) ) );
		}

		[Fact]
		public void SellingOneOfTwoOrbsPaysThePriceAskedAndTheMoneyShows()
		{
			Transform box = OrbBox();
			uint money = CuserStatus.GetUserData().money;
			Transform green = box.Find( "box/items" ).Cast<Transform>().Where( t => t.gameObject.activeSelf ).ElementAt( 2 );
			Assert.Equal( "2", Text( green, "num" ) );
			Tap( green.gameObject );
			Tap( box.Find( "dlg/btn1/btn_dlg" ).gameObject );
			StandInPlayer.Frames( 30 );
			Assert.Equal( "Sell Green Orb for 300 money?", Text( box.Find( "dlg" ), "text_font" ) );
			Tap( box.Find( "dlg/btn1/btn_dlg" ).gameObject );
			StandInPlayer.Frames( 60 );
			Settle();
			Assert.Equal( money + 300, CuserStatus.GetUserData().money );
			Assert.Equal( "1", Text( green, "num" ) );
		}

		private static void Run( string command ){ Host.Program.Run( command, null ); Settle(); }

		private static Cwork OpenWork()
		{
			Run( "work work" );
			StandInPlayer.Frames( 10 );
			return UnityEngine.Object.FindObjectOfType<Cwork>();
		}

		[Fact]
		public void ACollectedJobAndTheRunningTrainingSendNothingWhenChosenAgain()
		{
			OpenWork();
			Run( "tap work/work_set/list/rows/waku[1]/btn" );
			Assert.Contains( "work/receive SUCCESS", Log() );
			Run( "tap work/work_set/list/rows/waku[1]/btn" );
			Assert.DoesNotContain( "api/work", Log() );

			// The first character runs Deliver Letters; Guard the Gate starts in its place, then runs.
			Run( "work training" );
			Func<string> name = () => Text( GameObject.Find( "work/training_set/list/rows" ).transform.Cast<Transform>().Where( t => t.name == "waku" ).ElementAt( 1 ), "name" );
			Run( "tap work/training_set/list/rows/waku[1]/btn" );
			Run( "tap work/select_set/list/rows/waku[2]/btn" );
			// The list is asked for again after the start.
			string log = Log();
			Assert.True( log.IndexOf( "work/get SUCCESS", log.IndexOf( "work/start SUCCESS" ) ) > 0 );
			Assert.Equal( "Guard the Gate", name() );
			Run( "tap work/training_set/list/rows/waku[1]/btn" );
			Run( "tap work/select_set/list/rows/waku[2]/btn" );
			Assert.DoesNotContain( "api/work", Log() );

			// Deliver Letters starts again and stops Guard the Gate.
			Run( "tap work/select_set/list/rows/waku[1]/btn" );
			Assert.Contains( "work/start SUCCESS", Log() );
			Assert.Equal( "Deliver Letters", name() );
		}

		[Fact]
		public void TheWorkCoverGetsEverySideJobSoItsOtherTabsList()
		{
			OpenWork();
			Tap( GameObject.Find( "work/work_set/list/upper/tab1" ) );
			Transform rows = GameObject.Find( "work/work_set/list/rows" ).transform;
			Assert.Equal( "Sort the Library", Text( rows.GetComponentInChildren<CguiWoWaku>().transform, "name" ) );
		}

		[Fact]
		public void TheWorkCoverListsTheJobsOfTheFirstTab()
		{
			Cwork work = OpenWork();
			// The first tab holds the yard job, finished and first, then the garden job.
			Transform rows = GameObject.Find( "work/work_set/list/rows" ).transform;
			Assert.Equal( new[] { "Sweep the Yard", "Water the Garden" }, rows.GetComponentsInChildren<CguiWoWaku>().Take( 2 ).Select( r => Text( r.transform, "name" ) ) );
			Assert.Equal( "0", Text( rows.GetChild( 1 ), "progress" ) );
			Assert.False( work.IsEnd() );

			// The close button ends the cover after its fade, even with jobs that name a student.
			Tap( GameObject.Find( "work/work_set/list/lower/end" ) );
			Assert.True( StandInPlayer.RunUntil( () => work.IsEnd(), 2f ) );
			Assert.Empty( rows.GetComponentsInChildren<CguiWoWaku>() );
		}
	}
}
