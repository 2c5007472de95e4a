// Cserver against the server stand-in, as the screens drive it: login, master data, player info,
// and the requests that change the boxes.
using System.Collections.Generic;
using elrinex.entity;
using Xunit;

namespace Tests
{
	public class ServerTests : Stage
	{
		public ServerTests()
		{
			CgodBox.Initialize();
			CcharaBox.Initialize();
			CcostumeBox.Initialize();
			CorbBox.Initialize();
			CgiftBox.Initialize();
			CitemBox.Initialize();
			CuserStatus.Initialize();
		}


		/// <summary>Waits for the request as IsEndServer does, and returns its IsSuccess.</summary>
		private static bool Done()
		{
			Settle();
			Assert.True( Cserver.IsEnd );
			return Cserver.IsSuccess;
		}

		/// <summary>The title screen's order: initialize, check the master data, then the player.</summary>
		private static void Login()
		{
			Cserver.RequestInitialize();
			Assert.True( Done() );
			Cserver.RequestCheckMasterData();
			Assert.True( Done() );
			Cserver.ReceiveGetPlayerInfo();
			Assert.True( Done() );
		}

		[Fact]
		public void LoginMasterDataAndPlayerInfoFillTheBoxes()
		{
			Login();
			Assert.Equal( "Aurora", Cserver.GetMasterGod( 101 ).name );
			CgodParam god = CgodBox.Instance.GetParam( 7L );
			Assert.Equal( 101, god.godID );
			Assert.Equal( 20, god.lv );
			Assert.Equal( "Aurora", god.name );
			Assert.NotNull( CcharaBox.Instance.GetParam( 10L ) );
			Assert.Equal( 10, CitemBox.Instance.GetItemNum( 130001 ) );
			Assert.NotNull( CorbBox.Instance.GetParam( 1L ) );
			Assert.Equal( 5000u, CuserStatus.GetUserData().money );
			Assert.Equal( 60, CuserStatus.GetUserData().currentAp );
			Assert.Equal( "Deck 1", CdeckStatus.GetDeck( 0 ).teamName );
			Assert.Same( god, CdeckStatus.GetDeck( 0 ).units[ 0 ].gp );
		}

		[Fact]
		public void AFailedRequestLeavesIsSuccessFalseWithTheErrorCode()
		{
			Login();
			Cserver.RequestShopBuy( 30, 1 );
			Assert.False( Done() );
			Assert.NotEqual( "0", Cserver.ErrorCode );
		}

		[Fact]
		public void MasterLookupsAnswerWhatTheirCallersHandle()
		{
			Cserver.RequestInitialize();
			Done();
			Cserver.ReceiveMasterDataIndex( true );
			Assert.True( Done() );
			Cserver.ReceiveMasterData( Cserver.eMasterDataType.text );
			Assert.True( Done() );
			Assert.Equal( "Buy {0} for {1} money?", Cserver.GetMasterTextText( 408 ) );
			Assert.Equal( string.Empty, Cserver.GetMasterTextText( 99999 ) );
			Assert.Null( Cserver.GetMasterGod( 99999 ) );

			// Ctitle asks for types up to 70: one with no table here is received at once.
			Cserver.ReceiveMasterData( (Cserver.eMasterDataType)70 );
			Assert.True( Cserver.IsEnd && Cserver.IsSuccess );

			Cserver.ReceiveMasterData( Cserver.eMasterDataType.element );
			Assert.True( Done() );
			List<ElementMasterData> simple = Cserver.GetMasterElementSimple( false );
			Assert.NotEmpty( simple );
			Assert.All( simple, e => Assert.Single( e.elementNo ) );
		}
	}
}
