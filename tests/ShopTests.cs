// The shop (CpurchaseView) and the in-app purchases (CiapManager) as the boot makes them, over the
// server stand-in and the billing stand-in, which answers unpaid: only a test's own
// StandInStore call delivers a purchase.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using elrinex.entity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test derives from Stage, so it gets emptied boxes, a new device folder and its own
	/// server. Stage's constructor runs before this one, so the login below always fills fresh
	/// state.
	/// </summary>
	public class ShopTests : Stage
	{

		/// <summary>The game as the host starts it, with the player logged in as the title does.</summary>
		public ShopTests()
		{
			// This runs after the base constructor has pointed the game at this test's server, so
			// the login's requests reach that server.
			BootAndLogIn();
		}

		/// <summary>
		/// Application.platform is static, and the gift bundle test switches it to IPhonePlayer. It
		/// is set back to Android before the base checks for exceptions and stops the server, so
		/// later tests' /api/purchase/android expectations hold.
		/// </summary>
		public override void Dispose()
		{
			Application.platform = RuntimePlatform.Android;
			base.Dispose();
		}


		/// <summary>
		/// Opening the view starts its requests, and Settle runs frames until none is in flight, so
		/// the rows exist when the test reads them.
		/// </summary>
		private static void Open( CpurchaseView.eType type )
		{
			CpurchaseView.Instance.Open( type );
			Settle();
		}

		/// <summary>The player's shop rows, as the server lists them.</summary>
		private static List<ShopData> Owned()
		{
			// This stays null if the callback never runs, and then the method returns null.
			List<ShopData> owned = null;
			LorvariaWebManager.Instance.RequestShopList( ( r, c ) => owned = r.shopData );
			Settle();
			return owned;
		}

		/// <summary>The rows on show, top first.</summary>
		private static GameObject[] Rows()
		{
			// The rows are the objects under the list that carry CguiPcPurInfo. Unity returns them
			// in hierarchy order, so index 0 is the top row.
			return GameObject.Find( "purchaseView/waku/list/rows" ).GetComponentsInChildren<CguiPcPurInfo>().Select( r => r.gameObject ).ToArray();
		}

		private static string[] Names()
		{
			return Rows().Select( r => r.transform.Find( "name" ).GetComponentInChildren<UnityEngine.UI.Text>().text ).ToArray();
		}

		/// <summary>
		/// Down and up fall in separate frames, so the button sees a full press. Settle then lets
		/// any request the tap started finish.
		/// </summary>
		private static void Tap( GameObject button )
		{
			StandInPlayer.PointerDown( button );
			StandInPlayer.Frame();
			StandInPlayer.PointerUp( button );
			Settle();
		}

		private static void Buy( int row ){ Tap( Rows()[ row ].transform.Find( "btn" ).gameObject ); }

		[Fact]
		public void TheShopListsThePurchaseRowsFromTheServerInTheirOrderAndSetsUpTheStore()
		{
			Open( CpurchaseView.eType.purchase );
			Assert.Equal( new[] { "Gem Pouch", "Gem Sack", "Gem Chest" }, Names() );
			// The third row (pur_info[2]) shows the value 150 in its val label.
			Assert.Contains( "purchaseView/waku/list/rows/pur_info[2]/val/font(Clone): 150", Host.Program.Dump() );
			Assert.True( CiapManager.Instance.IsSuccessSetup() );
		}

		[Fact]
		public void APurchaseThePlayerStartsIsDeclinedByTheBillingStandInAndNothingIsGranted()
		{
			Open( CpurchaseView.eType.purchase );
			// This clears the log, so the next read holds only what the purchase logged.
			Log();
			Buy( 0 );
			string log = Log();
			Assert.Contains( "StandInStore: no payment is taken in this build; com.example.standin.gems60 is declined", log );
			// Because the store declined, no receipt reaches the server and no payment is tracked.
			Assert.DoesNotContain( "/purchase/android", log );
			Assert.DoesNotContain( "TWtrack", log );
			Assert.True( CiapManager.Instance.IsEndBuy() && CiapManager.Instance.IsCancelBuy() && !CiapManager.Instance.IsSuccessBuy() );
			// 300 is the payDia the login gave, so nothing was granted.
			Assert.Equal( 300, CuserStatus.GetUserData().payDia );
			Assert.False( StandInStore.Current.products.all[ 0 ].hasReceipt );

			// The list takes the next press: declined again.
			Buy( 1 );
			Assert.Contains( "gems330 is declined", Log() );
		}

		[Fact]
		public void AShopBuyWithGameCurrencyGoesThroughRequestShopBuyAndSpendsIt()
		{
			// This host command opens the goods shop rather than the purchase tab.
			Host.Program.Run( "shop fishing", null );
			Settle();
			Assert.Equal( new[] { "Training Stone x5", "Limit Crystal" }, Names() );

			Buy( 1 );
			Assert.Contains( "purchaseView/dlg/text_font/font(Clone): Buy Limit Crystal for 50 diamonds?", Host.Program.Dump() );
			Log();
			// btn0 of the confirmation dialog confirms the buy, which sends /api/shop/buy.
			Tap( GameObject.Find( "purchaseView/dlg/btn0/btn_dlg" ) );
			Assert.Contains( "/api/shop/buy SUCCESS", Log() );
			// The goods test below ends with freeDia and payDia both at 0 after a 500 price, with
			// payDia starting at 300. That means freeDia starts at 200, and this 50 leaves 150.
			Assert.Equal( 150, CuserStatus.GetUserData().freeDia );
			Assert.Equal( 4, CitemBox.Instance.GetItemNum( 130002 ) );
			Assert.Contains( "purchaseView/dlg/text_font/font(Clone): Limit Crystal\n已購入", Host.Program.Dump() );
			// The row's remaining count drops to 2 after the buy.
			Assert.Equal( "2", Rows()[ 1 ].transform.Find( "nokori/count/num" ).GetComponentInChildren<UnityEngine.UI.Text>().text );
		}

		[Fact]
		public void AGoodsRowIsPaidInTheDiamondsItsPriceShowsAndNotInMoney()
		{
			Host.Program.Run( "shop fishing", null );
			Settle();
			uint money = CuserStatus.GetUserData().money;
			Buy( 0 );
			Assert.Contains( "Buy Training Stone x5 for 500 diamonds?", Host.Program.Dump() );
			Tap( GameObject.Find( "purchaseView/dlg/btn0/btn_dlg" ) );
			Assert.Equal( new[] { 0, 0 }, new[] { CuserStatus.GetUserData().freeDia, CuserStatus.GetUserData().payDia } );
			Assert.Equal( money, CuserStatus.GetUserData().money );
			// The login gave 10 of item 130001, and Training Stone x5 adds 5, making 15.
			Assert.Equal( 15, CitemBox.Instance.GetItemNum( 130001 ) );
		}

		[Fact]
		public void ADeliveredPurchaseGoesToRequestPurchaseAndroidAndTheServerGrantsItsDiamonds()
		{
			Open( CpurchaseView.eType.purchase );
			Log();
			// This makes the store's next purchase succeed instead of being declined.
			StandInStore.Current.DeliverNext();
			Buy( 2 );
			string log = Log();
			Assert.Contains( "/api/purchase/android SUCCESS", log );
			Assert.Contains( "Adjust: event tok003a\n", log );
			Assert.Contains( "Adjust: event tok003b revenue 300", log );
			Assert.Contains( "TWtrack: payment com.example.standin.gems700 300 TW", log );
			Assert.True( CiapManager.Instance.IsSuccessBuy() );
			// The receipt is gone once the server has granted the diamonds.
			Assert.False( StandInStore.Current.products.all[ 2 ].hasReceipt );
			// Row 2 is gems700, so payDia goes from 300 to 1000.
			Assert.Equal( 1000, CuserStatus.GetUserData().payDia );
			Assert.Equal( 300, Cserver.purchaseResponse.monthlyCharge );
			Assert.Contains( "purchaseView/waku/list/upper/val_pay/font(Clone): 1000", Host.Program.Dump() );
		}

		[Fact]
		public void AReceiptTheStoreDidNotDeliverIsRefusedOnEitherPlatform()
		{
			// Neither receipt came from the store, so the server refuses both and payDia stays at
			// 300.
			Cserver.RequestPurchaseIOS( "test", "test", 1 );
			Settle();
			Assert.False( Cserver.IsSuccess );
			Cserver.RequestPurchaseAndroid( "{\"orderId\":\"test\",\"productId\":\"com.example.standin.gems60\"}", "test", 1 );
			Settle();
			Assert.False( Cserver.IsSuccess );
			Assert.Equal( 300, CuserStatus.GetUserData().payDia );
		}

		[Fact]
		public void AReceiptThatDidNotReachTheServerStaysWithTheStoreAndResumeCheckResubmitsIt()
		{
			Open( CpurchaseView.eType.purchase );
			StandInStore.Current.DeliverNext();
			// The store delivers, but the server call goes to a loopback port and fails, so the
			// receipt has to stay pending.
			LorvariaHttp.SetHostUrl( "http://127.0.0.1:1" );
			Buy( 0 );
			Assert.False( CiapManager.Instance.IsSuccessBuy() );
			Assert.True( StandInStore.Current.products.all[ 0 ].hasReceipt );
			Assert.Equal( 300, CuserStatus.GetUserData().payDia );

			// With the real server back, ResumeCheck submits the receipt the store still holds.
			LorvariaHttp.SetHostUrl( Server.Url );
			Log();
			CiapManager.Instance.ResumeCheck();
			Settle();
			Assert.True( CiapManager.Instance.IsEndResumeCheck() && CiapManager.Instance.IsSuccessBuy() );
			Assert.Contains( "/api/purchase/android SUCCESS", Log() );
			Assert.False( StandInStore.Current.products.all[ 0 ].hasReceipt );
			// Row 0 is gems60, so payDia goes from 300 to 360.
			Assert.Equal( 360, CuserStatus.GetUserData().payDia );
		}

		[Fact]
		public void AGiftBundleIsBoughtThroughTheStoreAndItsIosReceiptCountsTheShopRowOnTheServer()
		{
			// On IPhonePlayer the bundle's receipt goes to /api/purchase/shopios.
			Application.platform = RuntimePlatform.IPhonePlayer;
			CiapManager.Instance.ResumeCheck();
			Settle();
			// The view is given the player's shop rows before the LiBao tab opens, and the tab
			// lists Starter Bundle from them.
			CpurchaseView.Instance.SetShopData( Owned() );
			Open( CpurchaseView.eType.LiBao );
			Assert.Equal( new[] { "Starter Bundle" }, Names() );
			Buy( 0 );
			Assert.Contains( "com.example.standin.starter is declined", Log() );

			StandInStore.Current.DeliverNext();
			Buy( 0 );
			Assert.Contains( "/api/purchase/shopios SUCCESS", Log() );
			// Shop row 30 is the one a plain RequestShopBuy refuses. Here the store delivery
			// counts it once on the server.
			Assert.Equal( 1, Owned().Find( d => d.shopId == 30 ).count );
			Assert.Equal( 400, CuserStatus.GetUserData().payDia );
		}
	}
}
