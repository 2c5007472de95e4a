// The rule of LorvariaHttp that every web job rests on: the connect type picks the URLs.
using System;
using Xunit;

namespace Tests
{
	public class LorvariaHttpTests : IDisposable
	{
		public void Dispose()
		{
			// The connect type is static, so it is put back to LOCAL after each test and no later
			// test inherits the environment.
			LorvariaHttp.SetConnectType( eHttpConnectType.LOCAL );
		}

		[Fact]
		public void ConnectTypeSelectsOneEnvironmentForAllUrls()
		{
			LorvariaHttp.SetConnectType( eHttpConnectType.QA );
			// Under QA, the host URL and the auth URL come out the same.
			Assert.Equal( "https://stage-app.game-host.example", LorvariaHttp.GetHostUrl() );
			Assert.Equal( "https://stage-app.game-host.example", LorvariaHttp.GetTaiokoAuthUrl() );
			Assert.Equal( "https://stage-img.game-host.example", LorvariaHttp.GetAWSUrl() );
			Assert.Equal( "http://203.0.113.15/web_view", LorvariaHttp.GetNoticeUrl() );
			Assert.Equal( eHttpConnectType.QA, LorvariaHttp.GetConnectType() );

			// Every DEV environment shares one webview URL while the rest follow the number.
			LorvariaHttp.SetConnectType( eHttpConnectType.DEV_03 );
			// The DEV_03 webview URL is kept so that it can be compared with DEV_04's.
			string webView = LorvariaHttp.GetWebViewUrl();
			Assert.Equal( "https://lb-dev03.game-host.example", LorvariaHttp.GetHostUrl() );
			LorvariaHttp.SetConnectType( eHttpConnectType.DEV_04 );
			Assert.Equal( webView, LorvariaHttp.GetWebViewUrl() );
			Assert.Equal( "https://lb-dev04.game-host.example", LorvariaHttp.GetHostUrl() );
		}

		[Fact]
		public void AServerTimeWithNoOffsetIsReadAsUtcInAnyZone()
		{
			string zone = Environment.GetEnvironmentVariable( "TZ" );
			Environment.SetEnvironmentVariable( "TZ", "America/New_York" );
			// Local time-zone data is cached, so the cache is cleared for the new TZ to take
			// effect. The finally block restores both the variable and the cache.
			TimeZoneInfo.ClearCachedData();
			try {
				// A time with no offset is read as UTC and shifted nine hours: 15:00 on 1 January
				// becomes 00:00 on 2 January, whatever the local zone.
				Assert.Equal( new DateTime( 2024, 1, 2, 0, 0, 0 ), LorvariaHttp.GetJapanDateTime( "2024-01-01T15:00:00" ) );
			} finally {
				Environment.SetEnvironmentVariable( "TZ", zone );
				TimeZoneInfo.ClearCachedData();
			}
		}
	}
}
