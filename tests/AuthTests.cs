// The auth test screen (SampleMenuController) through TaikoAuth against the server stand-in.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class AuthTests : Stage
	{
		/// <summary>
		/// The controller that every "call" command in Click is run against; Type passes null
		/// instead, so field input does not go through it.
		/// </summary>
		private readonly SampleMenuController _screen;

		public AuthTests()
		{
			_screen = Host.Scenes.Auth();
			Settle();
			// The endpoint is typed before any test runs so Initialize has a server to reach;
			// WithNoEndpointInitializeReportsU9009 overwrites it with an empty string.
			Type( "InputEndpoint", Server.Url );
		}

		/// <summary>
		/// Builds the host command "type &lt;field&gt; &lt;text&gt;" by joining with single spaces
		/// and runs it with no target object.
		/// </summary>
		private static void Type( string field, string text ){ Host.Program.Run( "type " + field + " " + text, null ); }

		/// <summary>Runs a screen method as its button would, then returns the label once things settle.</summary>
		private string Click( string method )
		{
			// Settle runs before the label is read, so the text returned is the result of this
			// call and not of an earlier one.
			Host.Program.Run( "call " + method, _screen );
			Settle();
			// The label is looked up by name on every click rather than cached.
			return GameObject.Find( "SampleMenuText" ).GetComponent<Text>().text;
		}

		/// <summary>Registers a device, sets its device-change password and returns its public id.</summary>
		private string RegisterWithPassword( string password )
		{
			Click( "OnClickInitialize" );
			// Strips the fixed prefix, so "PublicUserId::ABC123XYZ" becomes "ABC123XYZ", the code
			// a second device types to take the account over.
			string publicId = Click( "OnClickGetPublicUserId" ).Substring( "PublicUserId::".Length );
			Type( "InputFieldPass", password );
			// The assert sits inside the helper so a failed password update stops the test here
			// rather than surfacing later as a confusing device-change failure.
			Assert.Contains( "パスワードの変更:成功", Click( "OnClickUpdateDeviceChangePassWord" ) );
			return publicId;
		}

		/// <summary>A second device: the stored uuid is dropped, so Initialize registers anew.</summary>
		private void NewDevice()
		{
			// Dropping the stored uuid first is what makes the next Initialize register a new user
			// (1000002 in the tests below) instead of reusing the first.
			Click( "OnClickRemoveUUID" );
			Assert.Contains( "SDKの初期化:成功", Click( "OnClickInitialize" ) );
		}

		[Fact]
		public void InitializeRegistersAndStoresTheIds()
		{
			string label = Click( "OnClickInitialize" );
			Assert.Contains( "SDKの初期化:成功", label );
			Assert.Contains( "statusCode::0", label );
			// 36 characters of lowercase hex and dashes, the textual length of a standard UUID.
			Assert.Matches( "^UUID::[0-9a-f-]{36}$", Click( "OnClickGetUUID" ) );
			Assert.Equal( "UserId::1000001", Click( "OnClickGetUserId" ) );
			Assert.Matches( "^PublicUserId::[A-Z0-9]{9}$", Click( "OnClickGetPublicUserId" ) );
		}

		[Fact]
		public void AuthWithTheStoredUuidSucceeds()
		{
			Click( "OnClickInitialize" );
			Assert.Contains( "認証:成功", Click( "OnClickAuth" ) );
		}

		[Fact]
		public void LoadPublicUserIdShowsTheServersId()
		{
			Click( "OnClickInitialize" );
			string stored = Click( "OnClickGetPublicUserId" ).Substring( "PublicUserId::".Length );
			string label = Click( "OnClickLoadPublicUserId" );
			// The server's id must follow the success line after a newline and equal the id the
			// SDK stored at Initialize.
			Assert.Contains( "公開ユーザID取得:成功\n" + stored, label );
		}

		[Fact]
		public void DeviceChangeMovesTheAccountToTheNewDevice()
		{
			string publicId = RegisterWithPassword( "secret1" );
			NewDevice();
			Assert.Equal( "UserId::1000002", Click( "OnClickGetUserId" ) );
			// The password field is not retyped, so confirm reads the "secret1" left there by
			// RegisterWithPassword.
			Type( "InputFieldCode", publicId );
			Assert.Contains( "データ移行確認:成功\n移行先ユーザーid::1000001", Click( "OnClickConfirmeDeviceChange" ) );
			Assert.Contains( "データ移行を実行:成功", Click( "OnClickExecuteDeviceChange" ) );
			// After the move, both the user id and the public id are the old account's, and a
			// fresh auth keeps them.
			Assert.Equal( "UserId::1000001", Click( "OnClickGetUserId" ) );
			Assert.Equal( "PublicUserId::" + publicId, Click( "OnClickGetPublicUserId" ) );
			Assert.Contains( "認証:成功", Click( "OnClickAuth" ) );
			Assert.Equal( "UserId::1000001", Click( "OnClickGetUserId" ) );
		}

		[Fact]
		public void AWrongPasswordFailsWithTheServersMessage()
		{
			string publicId = RegisterWithPassword( "secret1" );
			NewDevice();
			Type( "InputFieldCode", publicId );
			// Only the password differs from the successful device-change test, so the failure
			// below comes from the password check alone.
			Type( "InputFieldPass", "wrong" );
			string label = Click( "OnClickConfirmeDeviceChange" );
			Assert.Contains( "データ移行確認:失敗", label );
			Assert.Contains( "statusCode::E1004", label );
			Assert.Contains( "httpResponseCode::400", label );
			Assert.Contains( "message::device change password does not match", label );
			// Execute fails after a failed confirm, and the device stays on its own new user
			// 1000002.
			Assert.Contains( "データ移行を実行:失敗", Click( "OnClickExecuteDeviceChange" ) );
			Assert.Equal( "UserId::1000002", Click( "OnClickGetUserId" ) );
		}

		[Fact]
		public void SnsConnectThenConfirmThenChange()
		{
			Click( "OnClickInitialize" );
			Assert.Contains( "SNS接続:成功", Click( "OnClickConnectSNS" ) );
			NewDevice();
			// The SNS path needs no code or password fields; the account linked by ConnectSNS on
			// the first device is found after NewDevice.
			Assert.Contains( "データ移行確認:成功\n移行先ユーザーid::1000001", Click( "OnClickConfirmDeviceChangeSNS" ) );
			Assert.Contains( "SNS接続データ移行:成功", Click( "OnClickDeviceChangeSNS" ) );
			Assert.Equal( "UserId::1000001", Click( "OnClickGetUserId" ) );
		}

		[Fact]
		public void WithNoEndpointInitializeReportsU9009()
		{
			Type( "InputEndpoint", "" );
			string label = Click( "OnClickInitialize" );
			Assert.Contains( "SDKの初期化:失敗", label );
			Assert.Contains( "statusCode::U9009", label );
			// The HTTP code is 0 here, unlike the 400 of server errors, and the message is checked
			// against the client's own table.
			Assert.Contains( "httpResponseCode::0", label );
			Assert.Contains( "message::" + Taiko.TaikoConst.MESSAGE.GetMessage( "U9009" ), label );
		}

		[Fact]
		public void WithoutASessionNothingIsSent()
		{
			// A failed Initialize sets the domain and leaves the screen with no session.
			Taiko.TaikoSaveData.SaveUuid( "not-registered" );
			// The uuid matches no user, so Initialize fails before a session exists.
			Assert.Contains( "SDKの初期化:失敗", Click( "OnClickInitialize" ) );
			string label = Click( "OnClickLoadPublicUserId" );
			Assert.Contains( "公開ユーザID取得:失敗", label );
			// U9006 with HTTP code 0: the load is refused on the client side without a request.
			Assert.Contains( "statusCode::U9006", label );
			Assert.Contains( "httpResponseCode::0", label );
		}

		[Fact]
		public void AnUnknownUuidGetsTheServersErrorBody()
		{
			Taiko.TaikoSaveData.SaveUuid( "not-registered" );
			string label = Click( "OnClickInitialize" );
			Assert.Contains( "SDKの初期化:失敗", label );
			Assert.Contains( "statusCode::E1002", label );
			// Unlike the no-session case, this failure carries the server's own code, HTTP status
			// and message.
			Assert.Contains( "httpResponseCode::400", label );
			Assert.Contains( "message::unknown user", label );
		}
	}
}
