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
	/// <summary>
	/// Each test opens the HttpsTest screen over this test's server and calls its buttons or the
	/// manager directly.
	/// </summary>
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
			// The screen picks its request by the index in m_ButtonText, stepping it up or down
			// until it matches. Empty text counts as below, so for text "2" and index 5, AddIndex
			// runs three times.
			while( _screen.m_ButtonText.text != index.ToString() ){
				Host.Program.Run( "call " + (_screen.m_ButtonText.text == "" || int.Parse( _screen.m_ButtonText.text ) < index ? "AddIndex" : "SubIndex"), _screen );
			}
			// The log is cleared just before the button, so the returned text holds only that
			// request.
			_log.GetStringBuilder().Clear();
			Host.Program.Run( "call " + button, _screen );
			Settle();
			return _log.ToString();
		}

		/// <summary>Sends one request through the manager and waits for its answer.</summary>
		private static T Answer<T>( Action<Action<T, LorvariaWebResultCodeType>> send, LorvariaWebResultCodeType expected = LorvariaWebResultCodeType.SUCCESS )
		{
			T answer = default(T);
			// The code starts outside the enum's values, so if the callback never runs, the
			// comparison with expected fails.
			LorvariaWebResultCodeType code = (LorvariaWebResultCodeType)(-1);
			send( ( r, c ) => { answer = r; code = c; } );
			Settle();
			Assert.Equal( expected, code );
			return answer;
		}

		private static LorvariaWebManager Web { get { return LorvariaWebManager.Instance; } }

		private void Login()
		{
			// Index 5 of the Auth button opens the session that later requests need.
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
			// Without a session, the server answers 1001 "invalid session" and an empty god list.
			GodResponse god = Answer<GodResponse>( done => Web.RequestGodList( ( r, c ) => done( r, c ) ), LorvariaWebResultCodeType.SESSION_ERROR );
			Assert.Equal( 1001, god.error.code );
			Assert.Equal( "invalid session", god.error.message );
			Assert.Empty( god.godData );
		}

		[Fact]
		public void MasterIndexThenMasterDataDownloadsATable()
		{
			Assert.Contains( "Response Success", Press( "MasterIndex", 0 ) );
			string log = Press( "MasterData", 0 );
			Assert.Contains( "Response Success", log );
			Assert.Contains( "MasterData\":[", log );
			MasterDataResponse index = Answer<MasterDataResponse>( done => Web.RequestGetMasterDataIndex( ( r, c ) => done( r, c ) ) );
			// The index lists the tables, and the god entry is passed in to fetch that table.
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
			// Every request now lands under /master/missing, and the server answers with error
			// 1004.
			LorvariaHttp.SetHostUrl( Server.Url + "/master/missing" );
			AuthResponse r = Answer<AuthResponse>( done => Web.RequestCheckVersion( ( a, c ) => done( a, c ), "1.0.0" ), LorvariaWebResultCodeType.SERVER_ERROR );
			Assert.Equal( 1004, r.error.code );
			// A loopback port where the connection fails gives NETWORK_ERROR, still with an error
			// message.
			LorvariaHttp.SetHostUrl( "http://127.0.0.1:9" );
			r = Answer<AuthResponse>( done => Web.RequestCheckVersion( ( a, c ) => done( a, c ), "1.0.0" ), LorvariaWebResultCodeType.NETWORK_ERROR );
			Assert.NotNull( r.error.message );
		}
	}
}
