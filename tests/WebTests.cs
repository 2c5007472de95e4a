// The game's web layer: HttpsTest and LorvariaWebManager against the server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using elrinex.entity;
using elrinex.response;
using LorvariaWeb;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class WebTests : Stage
	{
		private readonly HttpsTest _screen;

		public WebTests()
		{
			_screen = Host.Scenes.Https();
			Settle();
		}

		/// <summary>Presses a button of the screen at the given index, as its buttons do.</summary>
		private string Press( string button, int index )
		{
			while( _screen.m_ButtonText.text != index.ToString() ){
				Host.Program.Run( "call " + (_screen.m_ButtonText.text == "" || int.Parse( _screen.m_ButtonText.text ) < index ? "AddIndex" : "SubIndex"), _screen );
			}
			_log.GetStringBuilder().Clear();
			Host.Program.Run( "call " + button, _screen );
			Settle();
			return _log.ToString();
		}

		/// <summary>Sends one request through the manager and waits for its answer.</summary>
		private static T Answer<T>( Action<Action<T, LorvariaWebResultCodeType>> send, LorvariaWebResultCodeType expected = LorvariaWebResultCodeType.SUCCESS )
		{
			T answer = default(T);
			LorvariaWebResultCodeType code = (LorvariaWebResultCodeType)(-1);
			send( ( r, c ) => { answer = r; code = c; } );
			Settle();
			Assert.Equal( expected, code );
			return answer;
		}

		private static LorvariaWebManager Web { get { return LorvariaWebManager.Instance; } }

		private void Login()
		{
			Assert.Contains( "Response Success", Press( "Auth", 5 ) );
		}

		[Fact]
		public void InitializeFromTheScreenOpensASession()
		{
			Login();
			Assert.Contains( "god/my_god SUCCESS", Press( "God", 0 ) );
		}

		[Fact]
		public void ARequestBeforeInitializeFailsWithTheServersError()
		{
			string log = Press( "God", 0 );
			Assert.Contains( "SESSION_ERROR", log );
			Assert.Contains( "Response Fail", log );
			GodResponse god = Answer<GodResponse>( done => Web.RequestGodList( ( r, c ) => done( r, c ) ), LorvariaWebResultCodeType.SESSION_ERROR );
			Assert.Equal( 1001, god.error.code );
			Assert.Equal( "invalid session", god.error.message );
			Assert.Empty( god.godData );
		}

		[Fact]
		public void TheGodListListsTheGods()
		{
			Login();
			GodResponse god = Answer<GodResponse>( done => Web.RequestGodList( ( r, c ) => done( r, c ) ) );
			Assert.Contains( god.godData, g => g.id == 7 && g.godId == 101 );
			Assert.NotEmpty( god.orbData );
		}

		[Fact]
		public void ADeckSetShowsInTheNextDeckList()
		{
			Login();
			Assert.Contains( "Response Success", Press( "Deck", 1 ) );
			DeckResponse deck = Answer<DeckResponse>( done => Web.RequestDeckList( ( r, c ) => done( r, c ) ) );
			DeckData first = deck.deckData.Find( d => d.deckNo == 0 );
			Assert.Equal( new long[] { 10, 11, 12 }, first.userStudentIds );
			Assert.Equal( new long[] { 7, 8, 9 }, first.userGodIds );
		}

		[Fact]
		public void AGachaBuyGivesRewardsThatTheNextListsHold()
		{
			Login();
			PlayerData before = Answer<PlayerResponse>( done => Web.RequestGetPlayerInfo( ( r, c ) => done( r, c ) ) ).playerData;
			Assert.Contains( "Response Success", Press( "Gacha", 1 ) );
			GachaResponse gacha = Answer<GachaResponse>( done => Web.RequestGachaBuy( ( r, c ) => done( r, c ), 1, 0, 1, 1, false ) );
			RewardData reward = Assert.Single( gacha.gachaAppearData ).rewardData;
			GodResponse god = Answer<GodResponse>( done => Web.RequestGodList( ( r, c ) => done( r, c ) ) );
			ItemResponse item = Answer<ItemResponse>( done => Web.RequestItemList( ( r, c ) => done( r, c ), 0 ) );
			Assert.True( reward.godId != 0 ? god.godData.Exists( g => g.godId == reward.godId && g.id >= 13 ) : item.itemData.Exists( i => i.itemId == reward.itemId ) );
			PlayerData after = Answer<PlayerResponse>( done => Web.RequestGetPlayerInfo( ( r, c ) => done( r, c ) ) ).playerData;
			Assert.True( after.diamond + after.freeDiamond < before.diamond + before.freeDiamond );
		}

		[Fact]
		public void AnOrbSellRemovesTheOrb()
		{
			Login();
			Assert.Contains( "Response Success", Press( "God", 8 ) );
			GodResponse orbs = Answer<GodResponse>( done => Web.RequestGodOrbList( ( r, c ) => done( r, c ) ) );
			Assert.DoesNotContain( orbs.orbData, o => o.id == 1 );
			Assert.Contains( orbs.orbData, o => o.id == 2 );
		}

		[Fact]
		public void MasterIndexThenMasterDataDownloadsATable()
		{
			Assert.Contains( "Response Success", Press( "MasterIndex", 0 ) );
			string log = Press( "MasterData", 0 );
			Assert.Contains( "Response Success", log );
			Assert.Contains( "MasterData\":[", log );
			MasterDataResponse index = Answer<MasterDataResponse>( done => Web.RequestGetMasterDataIndex( ( r, c ) => done( r, c ) ) );
			MasterDataResponse god = Answer<MasterDataResponse>( done => Web.RequestGetMasterData( ( r, c ) => done( r, c ), index.masterData.Find( d => d.name == "god" ) ) );
			Assert.NotEmpty( god.godMasterData );
		}

		[Fact]
		public void DownloadBundleFetchesItsFileFromTheStorageHost()
		{
			string log = Press( "DownloadBundle", 0 );
			Assert.Contains( "download complete", log );
			Assert.Contains( "IndexData:mst_god_1.json", log );
		}

		[Fact]
		public void FailuresCarryTheServerOrNetworkError()
		{
			Login();
			LorvariaHttp.SetHostUrl( Server.Url + "/master/missing" );
			AuthResponse r = Answer<AuthResponse>( done => Web.RequestCheckVersion( ( a, c ) => done( a, c ), "1.0.0" ), LorvariaWebResultCodeType.SERVER_ERROR );
			Assert.Equal( 1004, r.error.code );
			LorvariaHttp.SetHostUrl( "http://127.0.0.1:9" );
			r = Answer<AuthResponse>( done => Web.RequestCheckVersion( ( a, c ) => done( a, c ), "1.0.0" ), LorvariaWebResultCodeType.NETWORK_ERROR );
			Assert.NotNull( r.error.message );
		}
	}
}
