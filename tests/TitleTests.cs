// The title flow (Ctitle) from the boot, its maintenance and error paths, the data repair, the
// code form (CcodePublish) and the device transfer cover (Ctransfer).
using System;
using System.IO;
using System.Linq;
using Amazon.SimpleNotificationService;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test drives the title through host commands and taps, and asserts on the log and the
	/// texts on show.
	/// </summary>
	public class TitleTests : Stage
	{

		public override void Dispose()
		{
			// StandInRefuse is static, so the push refusal test would otherwise make every later
			// test's push registration fail.
			AmazonSimpleNotificationServiceClient.StandInRefuse = false;
			base.Dispose();
		}

		/// <summary>
		/// Unlike Log, this reads without clearing, so RunUntil can poll it on every frame.
		/// </summary>
		private bool Logged( string line ){ return _log.ToString().Contains( line ); }

		/// <summary>The game as the host starts it, then the title as `flow title` loads it.</summary>
		private static Ctitle Title( bool afterSplash = true )
		{
			// The game is booted only once. The maintenance test boots it itself, and the transfer
			// test calls Title twice.
			if( CflowManager.Instance == null ){
				Host.Scenes.Game();
				Settle();
			}
			// Title(false) skips AfterSplash. The terms test relies on that to get a device the
			// title sends to splash.
			if( afterSplash ){
				Host.Scenes.AfterSplash();
			}
			Cmd( "flow title" );
			// This may return null if no Ctitle is in the scene.
			return UnityEngine.Object.FindObjectOfType<Ctitle>();
		}

		private static void Cmd( string line ){ Host.Program.Run( line, null ); Settle(); }

		private static string Shown( string path )
		{
			// GameObject.Find returns null for a missing path, and the member access then throws.
			// The RunUntil conditions check for the object before calling this.
			return GameObject.Find( path ).GetComponentInChildren<UnityEngine.UI.Text>().text;
		}

		/// <summary>Touch to start, then the login runs until the title asks for its next flow.</summary>
		private void Start()
		{
			Cmd( "tap title/menu/start/button" );
			// The login is finished once the flow manager logs the download flow the title asks
			// for next.
			Assert.True( StandInPlayer.RunUntil( () => Logged( "CflowManager: download is not part of this build" ) ) );
		}

		[Fact]
		public void TitleLogsInANewDeviceReceivesTheMasterDataFillsThePlayerAndAsksForTheNextFlow()
		{
			Title();
			// The public ID already exists at the title, before any login request.
			string publicId = Taiko.TaikoAuth.GetPublicUserId();
			Assert.False( string.IsNullOrEmpty( publicId ) );
			Assert.Equal( "Version：1.0.4\nID：" + publicId, Shown( "title/version" ) );
			// This is false before the login, and the login sets it, as checked at the end of the
			// test.
			Assert.False( CsaveData.PushRegister );

			Start();
			// Only web, tracking, flow and title lines are kept, with the server URL removed and
			// then cut to two words. For example, "LorvariaWebManager: /api/player/info SUCCESS"
			// becomes "LorvariaWebManager: /api/player/info".
			string[] steps = LogLines().Select( l => l.Replace( Server.Url, "" ) ).Where( l => l.StartsWith( "LorvariaWebManager: /" ) || l.StartsWith( "TWtrack" )
				|| l.StartsWith( "CflowManager" ) || l.StartsWith( "Ctitle" ) ).Select( l => l.Split( ' ' ).Take( 2 ).Aggregate( ( a, b ) => a + " " + b ) ).ToArray();
			// Lines before "Ctitle: Begin" come from the boot, not from the login, and are
			// dropped.
			string[] login = steps.SkipWhile( l => l != "Ctitle: Begin" ).ToArray();
			Assert.Equal( new[] { "Ctitle: Begin", "LorvariaWebManager: /api/auth/check_version", "TWtrack: start",
				"LorvariaWebManager: /master/index.json", "TWtrack: activated", "LorvariaWebManager: /api/player/info", "LorvariaWebManager: /api/god/my_god",
				"LorvariaWebManager: /api/student/student_list", "LorvariaWebManager: /api/deck/get", "LorvariaWebManager: /api/item/get_item_info",
				"LorvariaWebManager: /api/option/set", "LorvariaWebManager: /api/auth/sns_register", "CflowManager: download" }, login );
			Assert.Equal( "Newcomer", CuserStatus.GetUserData().name );
			Assert.Equal( 6, CgodBox.Instance.GetParamCount() );
			Assert.True( CsaveData.PushRegister );
		}

		[Fact]
		public void ADeviceThatHasNotAgreedToTheTermsIsSentToSplashInsteadOfLoggingIn()
		{
			Title( false );
			Cmd( "tap title/menu/start/button" );
			Assert.Equal( "Data must be downloaded. Start the download?", Shown( "title/dlg/text_font" ) );
			Cmd( "tap title/dlg/btn0/btn_dlg" );
			Assert.True( StandInPlayer.RunUntil( () => Logged( "CflowManager: splash is not part of this build" ) ) );
			// LogLines clears the log, and no player info request was made.
			Assert.DoesNotContain( LogLines(), l => l.Contains( "/api/player/info" ) );
		}

		[Fact]
		public void MaintenanceShowsItsMessageUntilTheServerIsBackThenTheTitleStartsAgain()
		{
			// The game is booted and past the splash before Maintenance is set, so only the
			// title's own version check meets the maintenance answer. Title(false) then neither
			// reboots nor repeats AfterSplash.
			Host.Scenes.Game();
			Settle();
			Host.Scenes.AfterSplash();
			Server.Maintenance = "Back at 15:00.";
			Ctitle first = Title( false );
			Assert.Equal( "Maintenance", Shown( "title/dlg/title_font" ) );
			Assert.Equal( "Back at 15:00.", Shown( "title/dlg/text_font" ) );
			// During maintenance the title sends no /user/ request.
			Assert.DoesNotContain( LogLines(), l => l.Contains( "/user/" ) );

			Cmd( "tap title/dlg/btn0/btn_dlg" );
			Assert.Contains( "OpenURL: https://official.invalid/", LogLines() );
			Server.Maintenance = "Back at 16:00.";
			// btn1 checks the server again, and the dialog shows the new message.
			Cmd( "tap title/dlg/btn1/btn_dlg" );
			Assert.Equal( "Back at 16:00.", Shown( "title/dlg/text_font" ) );

			Server.Maintenance = null;
			Cmd( "tap title/dlg/btn1/btn_dlg" );
			// Unity's == is true for a destroyed object, so this waits until the old title is gone
			// and a new one is loaded.
			Assert.True( StandInPlayer.RunUntil( () => first == null && UnityEngine.Object.FindObjectOfType<Ctitle>() != null ) );
			Settle();
			Assert.Contains( "Ctitle: EndProc title", LogLines() );
			Assert.Null( GameObject.Find( "title/dlg/text_font" ) );
			Start();
		}

		[Fact]
		public void ALoginTheServerRefusesTakesTheTitleBackToItsStart()
		{
			Title();
			// An account the server does not know makes /user/auth fail, and the title goes back
			// to its start.
			Taiko.TaikoSaveData.SaveUuid( "an-account-the-server-does-not-know" );
			Cmd( "tap title/menu/start/button" );
			StandInPlayer.Frames( 30 );
			string[] log = LogLines();
			Assert.Contains( log, l => l.Contains( "/user/auth" ) );
			Assert.DoesNotContain( log, l => l.Contains( "/api/player/info" ) || l.StartsWith( "Ctitle: EndProc" ) );

			// Back at the start, the touch starts the login again.
			Taiko.TaikoSaveData.RemoveUuid();
			Start();
		}

		[Fact]
		public void APushServiceThatRefusesTheDeviceSwitchesPushInfoOffAndSaysSo()
		{
			AmazonSimpleNotificationServiceClient.StandInRefuse = true;
			Title();
			Cmd( "tap title/menu/start/button" );
			// This waits for the dialog, and Settle lets the requests behind it finish.
			Assert.True( StandInPlayer.RunUntil( () => GameObject.Find( "title/dlg/text_font" ) != null ) );
			Settle();
			Assert.Equal( "Push notifications could not be registered.", Shown( "title/dlg/text_font" ) );
			Assert.False( CmenuStatus.option.pushInfo );
			string[] log = LogLines();
			// The normal login in the first test sends /api/option/set once, while this path sends
			// it twice.
			Assert.Equal( 2, log.Count( l => l.Contains( "/api/option/set" ) ) );
			Assert.DoesNotContain( log, l => l.Contains( "/api/auth/sns_register" ) );

			Cmd( "tap title/dlg/btn0/btn_dlg" );
			Assert.True( StandInPlayer.RunUntil( () => Logged( "CflowManager: download is not part of this build" ) ) );
			// PushRegister ends true even though the push service refused the device.
			Assert.True( CsaveData.PushRegister );
		}

		[Fact]
		public void DataRepairClearsTheCacheAndReceivesTheMasterDataOnceThenSaysItIsUpToDate()
		{
			Title();
			string cache = Cpath.GetPath( ePath.cache );
			Directory.CreateDirectory( Path.Combine( cache, "sound" ) );
			File.WriteAllText( Path.Combine( cache, "sound", "bgm.DAT" ), "" );
			File.WriteAllText( Path.Combine( cache, "notes.txt" ), "" );
			// This clears the log, so the count below covers only the repair.
			LogLines();

			Cmd( "tap title/menu/recover/button" );
			Assert.Equal( "Check the game data and download it again?", Shown( "title/dlg/text_font" ) );
			Cmd( "tap title/dlg/btn0/btn_dlg" );
			Assert.True( StandInPlayer.RunUntil( () => GameObject.Find( "title/dlg/text_font" ) != null && Shown( "title/dlg/text_font" ) == "The game data has been repaired." ) );
			// Each of the 23 master tables is fetched exactly once.
			Assert.Equal( 23, LogLines().Count( l => l.Contains( "/master/mst_" ) ) );
			Assert.False( File.Exists( Path.Combine( cache, "sound", "bgm.DAT" ) ) );
			// The .DAT file under sound is removed, while notes.txt survives the repair.
			Assert.True( File.Exists( Path.Combine( cache, "notes.txt" ) ) );
			Cmd( "tap title/dlg/btn0/btn_dlg" );

			Cmd( "tap title/menu/recover/button" );
			// A second repair finds nothing to fetch and says so.
			Assert.Equal( "The game data is up to date.", Shown( "title/dlg/text_font" ) );
		}

		[Fact]
		public void CodeFormGivesTheAccountAnEmailAndPasswordAndRefusesAPasswordTypedDifferently()
		{
			Title();
			Start();
			Cmd( "codepublish" );
			Assert.Equal( "Keep this e-mail and password: another device takes your data over with them.", Shown( "code_publish/waku/pub/caution" ) );

			// A cancelled keyboard leaves the form ready for the next field.
			Cmd( "tap code_publish/waku/pub/pw/button" );
			Cmd( "cancel" );
			Cmd( "tap code_publish/waku/pub/id/button" );
			Cmd( "type me@mail.example" );
			Cmd( "tap code_publish/waku/pub/pw/button" );
			Cmd( "type pass77" );
			Cmd( "tap code_publish/waku/pub/check/button" );
			Cmd( "type pass78" );
			// The check field differs from the password, so the form refuses and shows its
			// mismatch dialog.
			Assert.Equal( "兩次輸入密碼不符，請重新確認。", Shown( "code_publish/dlg/text_font" ) );
			Cmd( "tap code_publish/dlg/btn0/btn_dlg" );

			Cmd( "tap code_publish/waku/pub/check/button" );
			Cmd( "type pass77" );
			// The confirmation field is masked with one asterisk for each of the six characters of
			// pass77.
			Assert.Equal( "******", Shown( "code_publish/waku/pub/check_text" ) );
			Cmd( "tap code_publish/waku/code" );
			Assert.Equal( "The code was issued.", Shown( "code_publish/dlg/text_font" ) );
			Assert.Equal( "me@mail.example", Taiko.TaikoAuth.GetUserEmail() );
		}

		[Fact]
		public void TransferCoverMovesTheAccountWithTheRightPasswordAndRefusesAWrongOne()
		{
			Title();
			Start();
			string first = Taiko.TaikoAuth.GetPublicUserId();
			// This gives the first account the e-mail and password the transfer will use.
			Cserver.RequestUpdateDeviceChangePassword( "pass77", "me@mail.example" );
			Settle();
			Assert.True( Cserver.IsSuccess );

			// Another device: a new device folder, where the title registers a new account.
			StandInSettings.DataPath = Path.Combine( Path.GetTempPath(), "standin-tests", Guid.NewGuid().ToString( "N" ) );
			CgameSaveData.Load();
			Title();
			string second = Taiko.TaikoAuth.GetPublicUserId();
			Assert.NotEqual( first, second );

			Cmd( "tap title/menu/transfer/button" );
			Cmd( "tap title/transfer/waku/code/id/button" );
			Cmd( "type me@mail.example" );
			Cmd( "tap title/transfer/waku/code/pw/button" );
			Cmd( "type pass78" );
			// With the wrong password the link request is sent, but the form stays up and no
			// confirmation appears.
			Cmd( "tap title/transfer/waku/lower/ok/button" );
			Assert.Contains( LogLines(), l => l.Contains( "/devicechange/email/link" ) );
			Assert.NotNull( GameObject.Find( "title/transfer/waku/code" ) );
			Assert.Null( GameObject.Find( "title/transfer/waku/confirm" ) );

			Cmd( "tap title/transfer/waku/code/pw/button" );
			Cmd( "type pass77" );
			Cmd( "tap title/transfer/waku/lower/ok/button" );
			Assert.Equal( "me@mail.example", Shown( "title/transfer/waku/confirm/id_text" ) );
			// Back from the confirmation is the form again, which confirms again.
			Cmd( "tap title/transfer/waku/lower/back/button" );
			Cmd( "tap title/transfer/waku/lower/ok/button" );
			Assert.NotNull( GameObject.Find( "title/transfer/waku/confirm" ) );
			Cmd( "tap title/transfer/waku/lower/ok/button" );
			Assert.Equal( "Your data has been carried over.", Shown( "title/transfer/dlg/text_font" ) );
			Cmd( "tap title/transfer/dlg/btn0/btn_dlg" );
			Assert.True( StandInPlayer.RunUntil( () => GameObject.Find( "title/transfer/waku" ) == null ) );
			Settle();
			// After the transfer, the title shows the first account's ID.
			Assert.Equal( "Version：1.0.4\nID：" + first, Shown( "title/version" ) );
			Assert.Equal( 0, CsaveData.AgreementVer );
		}
	}
}
