// The rules of LorvariaHttp that the web layer rests on: URL choice and the request helpers.
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LorvariaHttpTests : IDisposable
	{
		public void Dispose()
		{
			LorvariaHttp.SetConnectType( eHttpConnectType.LOCAL );
			Application.platform = RuntimePlatform.Android;
		}

		[Fact]
		public void ConnectTypeSelectsOneEnvironmentForAllUrls()
		{
			LorvariaHttp.SetConnectType( eHttpConnectType.QA );
			Assert.Equal( "https://stage-app.game-host.example", LorvariaHttp.GetHostUrl() );
			Assert.Equal( "https://stage-app.game-host.example", LorvariaHttp.GetTaiokoAuthUrl() );
			Assert.Equal( "https://stage-img.game-host.example", LorvariaHttp.GetAWSUrl() );
			Assert.Equal( "http://203.0.113.15/web_view", LorvariaHttp.GetNoticeUrl() );
			Assert.Equal( eHttpConnectType.QA, LorvariaHttp.GetConnectType() );

			// Every DEV environment shares one webview URL while the rest follow the number.
			LorvariaHttp.SetConnectType( eHttpConnectType.DEV_03 );
			string webView = LorvariaHttp.GetWebViewUrl();
			Assert.Equal( "https://lb-dev03.game-host.example", LorvariaHttp.GetHostUrl() );
			LorvariaHttp.SetConnectType( eHttpConnectType.DEV_04 );
			Assert.Equal( webView, LorvariaHttp.GetWebViewUrl() );
			Assert.Equal( "https://lb-dev04.game-host.example", LorvariaHttp.GetHostUrl() );
		}

		[Fact]
		public void SetHostUrlChangesOnlyTheHost()
		{
			LorvariaHttp.SetConnectType( eHttpConnectType.EVA );
			string auth = LorvariaHttp.GetTaiokoAuthUrl();
			LorvariaHttp.SetHostUrl( "http://127.0.0.1:1" );
			Assert.Equal( "http://127.0.0.1:1", LorvariaHttp.GetHostUrl() );
			Assert.Equal( auth, LorvariaHttp.GetTaiokoAuthUrl() );
			Assert.Equal( eHttpConnectType.EVA, LorvariaHttp.GetConnectType() );
		}

		[Fact]
		public void AForwardUrlTakesEffectOnlyWhenForwardIsSelected()
		{
			LorvariaHttp.SetConnectType( eHttpConnectType.MAIN );
			string mainAuth = LorvariaHttp.GetTaiokoAuthUrl();
			LorvariaHttp.SetConnectType( eHttpConnectType.TEST );
			string testImages = LorvariaHttp.GetAWSUrl();
			string before = LorvariaHttp.GetHostUrl();

			LorvariaHttp.SetHostForwardUrl( "http://127.0.0.1:2" );
			Assert.Equal( eHttpConnectType.FORWARD, LorvariaHttp.GetConnectType() );
			Assert.Equal( before, LorvariaHttp.GetHostUrl() );

			LorvariaHttp.SetConnectType( eHttpConnectType.FORWARD );
			Assert.Equal( "http://127.0.0.1:2", LorvariaHttp.GetHostUrl() );
			Assert.Equal( mainAuth, LorvariaHttp.GetTaiokoAuthUrl() );
			Assert.Equal( testImages, LorvariaHttp.GetAWSUrl() );
		}

		[Fact]
		public void RelativeBaseUrlIsNoticeForOneAndWebViewOtherwise()
		{
			LorvariaHttp.SetConnectType( eHttpConnectType.ADV );
			Assert.Equal( LorvariaHttp.GetWebViewUrl(), LorvariaHttp.GetRelativeBaseUrl( 0 ) );
			Assert.Equal( LorvariaHttp.GetNoticeUrl(), LorvariaHttp.GetRelativeBaseUrl( 1 ) );
			Assert.Equal( LorvariaHttp.GetWebViewUrl(), LorvariaHttp.GetRelativeBaseUrl( 7 ) );
		}

		[Fact]
		public void RequestHelpersWriteTheirTexts()
		{
			Assert.Equal( "1,2,3", LorvariaHttp.GetCommaString( new int[] { 1, 2, 3 } ) );
			Assert.Equal( "10000000000,5", LorvariaHttp.GetCommaString( new long[] { 10000000000L, 5 } ) );
			Assert.Equal( "", LorvariaHttp.GetCommaString( new int[0] ) );
			Assert.Equal( "true", LorvariaHttp.GetBoolString( true ) );
			Assert.Equal( "false", LorvariaHttp.GetBoolString( false ) );
			Assert.Equal( "Basic " + Convert.ToBase64String( System.Text.Encoding.ASCII.GetBytes( LorvariaHttp.BASIC_AUTH ) ), LorvariaHttp.GetBasicAuthParam() );
		}

		[Fact]
		public void DeveloperPayloadIsBase64OfTheUserIdJson()
		{
			Assert.Equal( "eyJ1c2VySWQiOiI0MiJ9", LorvariaHttp.GetDeveloperPayload( "42" ) );
			Assert.Equal( "{\"userId\":\"\"}", System.Text.Encoding.ASCII.GetString( Convert.FromBase64String( LorvariaHttp.GetDeveloperPayload( null ) ) ) );
		}

		[Fact]
		public void AppVersionFollowsThePlatform()
		{
			Application.platform = RuntimePlatform.IPhonePlayer;
			Assert.Equal( LorvariaHttp.APP_VERSION_IOS, LorvariaHttp.GetAppVersion() );
			Application.platform = RuntimePlatform.LinuxPlayer;
			Assert.Equal( LorvariaHttp.APP_VERSION_ANDROID, LorvariaHttp.GetAppVersion() );
		}

		[Fact]
		public void JapanTimeIsUtcPlusNine()
		{
			DateTime t = LorvariaHttp.GetJapanDateTime( "2024-01-01T15:00:00Z" );
			Assert.Equal( new DateTime( 2024, 1, 2, 0, 0, 0 ), new DateTime( t.Ticks ) );
			Assert.Throws<FormatException>( () => LorvariaHttp.GetJapanDateTime( "not a date" ) );
		}
	}
}
