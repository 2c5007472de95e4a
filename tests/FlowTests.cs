// The flow framework: the boot, the flow manager and a flow's lifecycle through CinitLoad, and
// the web page cover.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FlowTests : Stage
	{

		/// <summary>The game as the host starts it: the boot object, then frames.</summary>
		private static CinitLoad Boot()
		{
			// Loads the game scene, settles, and returns the boot flow's object.
			Host.Scenes.Game();
			Settle();
			return UnityEngine.Object.FindObjectOfType<CinitLoad>();
		}

		private static void Flow( string name ){ Host.Program.Run( "flow " + name, null ); Settle(); }

		[Fact]
		public void InitLoadRunsItsLifecycleInOrderFromTheBootAndEndsIntoTheNextFlow()
		{
			CinitLoad first = Boot();
			Assert.NotNull( first );
			// Only lines from the flow classes are kept, Cboot's excepted: init, a server request,
			// file load, begin, then the refused splash flow.
			Assert.Equal( new[] {
				"CflowManager: init_load", "CinitLoad: Init", "CinitLoad: RequestServer 0", "CinitLoad: LoadFile", "CinitLoad: Begin",
				"CflowManager: splash is not part of this build" }, LogLines().Where( l => l.StartsWith( "C" ) && !l.StartsWith( "Cboot" ) ) );

			// The editor's way in loads the same flow again: the running one ends first.
			Flow( "init_load" );
			// Loading init_load over itself first runs the old flow's teardown (end, unload, term)
			// and then the full startup again.
			Assert.Equal( new[] {
				"CinitLoad: EndProc init_load", "CinitLoad: EndFlowProc", "CinitLoad: UnloadFile", "CinitLoad: Term",
				"CflowManager: init_load", "CinitLoad: Init", "CinitLoad: RequestServer 0", "CinitLoad: LoadFile", "CinitLoad: Begin",
				"CflowManager: splash is not part of this build" }, LogLines() );
			// Unity's == reports a destroyed object as null even while the C# reference remains,
			// so Assert.Null would not fit here.
			Assert.True( first == null );
			Assert.NotNull( UnityEngine.Object.FindObjectOfType<CinitLoad>() );
			Assert.Equal( eFlowList.init_load, CflowManager.Instance.GetPrev() );
		}

		[Fact]
		public void AFlowThatCannotBeLoadedIsRefusedAndTheRunningFlowStays()
		{
			CinitLoad running = Boot();
			Assert.Contains( "CflowManager: splash is not part of this build", LogLines() );

			Flow( "home" );
			Flow( "ikesu" );
			StandInPlayer.Frames( 30 );
			// Both flows are refused by name, the running CinitLoad stays the same object, and the
			// previous flow is unchanged.
			Assert.Equal( new[] { "CflowManager: home is not part of this build", "CflowManager: ikesu is not part of this build" }, LogLines() );
			Assert.Same( running, UnityEngine.Object.FindObjectOfType<CinitLoad>() );
			Assert.Equal( eFlowList.non, CflowManager.Instance.GetPrev() );
		}

		[Fact]
		public void ItemBoxWithNothingToShowSaysSoInItsDialogAndGoesBackOnceItIsClosed()
		{
			Boot();
			Flow( "item_box" );
			CitemBoxFlow box = UnityEngine.Object.FindObjectOfType<CitemBoxFlow>();
			Assert.NotNull( box );
			Assert.Contains( "item_box/dlg/text_font/font(Clone): 未持有。", Host.Program.Dump() );
			// The result is dropped; the call only marks where the lines checked after the tap
			// begin.
			LogLines();

			Host.Program.Run( "tap item_box/dlg/btn0/btn_dlg", null );
			// Waits up to 2 seconds for Unity to destroy the box after the dialog closes.
			Assert.True( StandInPlayer.RunUntil( () => box == null, 2f ) );
			Settle();
			// The first five flow lines are the box's teardown and then init_load starting, with
			// item_box recorded as the previous flow.
			Assert.Equal( new[] { "CitemBoxFlow: EndProc init_load", "CitemBoxFlow: EndFlowProc", "CitemBoxFlow: UnloadFile", "CitemBoxFlow: Term", "CflowManager: init_load" },
				LogLines().Where( l => l.StartsWith( "C" ) ).Take( 5 ) );
			Assert.Equal( eFlowList.item_box, CflowManager.Instance.GetPrev() );
		}

		[Fact]
		public void WebViewCoverOpensOnAUrlIdAndEndsOnceItsCloseButtonIsTapped()
		{
			// The masters are loaded first so that url id 1 can be resolved to a page.
			Cserver.RequestCheckMasterData();
			Settle();
			CwebViewManager web = UnityEngine.Object.Instantiate( Resources.Load<GameObject>( "cover/webview" ) ).GetComponent<CwebViewManager>();
			StandInPlayer.Frame();
			// Before Open the cover counts as ended.
			Assert.True( web.IsEnd() );
			LogLines();

			web.SetUrlId( 1 );
			web.Open();
			StandInPlayer.Frames( 5 );
			Assert.Equal( new[] { "WebView: " + Server.Url + "/terms.html" }, LogLines() );
			Assert.False( web.IsEnd() );

			Host.Program.Run( "tap webview(Clone)/close", null );
			Assert.True( StandInPlayer.RunUntil( () => web.IsEnd(), 2f ) );
			// Tapping close ends the cover and removes its close button from the scene.
			Assert.Null( GameObject.Find( "webview(Clone)/close" ) );
		}
	}
}
