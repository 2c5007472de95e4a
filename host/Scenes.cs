// The scenes that the host can start: what a Unity scene would hold, built as objects.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Scenes
	{
		/// <summary>Points every LorvariaHttp URL, and the fixed hosts, at the server.</summary>
		public static void UseServer( string url )
		{
			LorvariaHttp.SetHostUrl( url );
			LorvariaHttp.SetTaiokoAuthUrl( url );
			LorvariaHttp.SetAWSUrl( url );
			LorvariaHttp.SetWebViewUrl( url );
			LorvariaHttp.SetNoticeUrl( url );
			// The storage host that HttpsTest's DownloadBundle names, and the auth screen's default endpoint.
			UnityEngine.Networking.StandInWeb.Hosts[ "storage.example" ] = url;
			UnityEngine.Networking.StandInWeb.Hosts[ "dev-staging.example" ] = url;
		}

		/// <summary>
		/// The auth test screen: the objects SampleMenuController finds by name, with each input
		/// field's end-of-edit wired to its handler as the scene does.
		/// </summary>
		public static SampleMenuController Auth()
		{
			new GameObject( "SampleMenuText", typeof(Text) );
			GameObject menu = new GameObject( "SampleMenu" );
			SampleMenuController controller = menu.AddComponent<SampleMenuController>();
			Field( "InputEndpoint" ).onEndEdit.AddListener( s => controller.OnInputEndpoint() );
			Field( "InputFieldCode" ).onEndEdit.AddListener( s => controller.OnInputCode() );
			Field( "InputFieldPass" ).onEndEdit.AddListener( s => controller.OnInputPassWord() );
			return controller;
		}

		private static InputField Field( string name )
		{
			return new GameObject( name ).AddComponent<InputField>();
		}

		/// <summary>The API test screen: HttpsTest with its button label.</summary>
		public static HttpsTest Https()
		{
			GameObject screen = new GameObject( "HttpsTest" );
			screen.SetActive( false );
			GameObject label = new GameObject( "ButtonText", typeof(Text) );
			label.transform.SetParent( screen.transform, false );
			HttpsTest test = screen.AddComponent<HttpsTest>();
			test.m_ButtonText = label.GetComponent<Text>();
			screen.SetActive( true );
			return test;
		}

		/// <summary>The game: the first scene's one object, which carries the boot class.</summary>
		public static Cboot Game()
		{
			return new GameObject( "boot" ).AddComponent<Cboot>();
		}

		/// <summary>
		/// Stands in for the player's way through the splash flow, which is not part of this build:
		/// it leaves what the title needs from it, the master data received and the terms of use
		/// (URL master row 4) agreed on the device.
		/// </summary>
		public static void AfterSplash()
		{
			Cserver.RequestCheckMasterData();
			StandInPlayer.RunUntil( () => Cserver.IsEnd );
			elrinex.entity.UrlMasterData terms = Cserver.GetMasterURL( 4 );
			if( !Cserver.IsSuccess || terms == null ) throw new InvalidOperationException( "no master data: the terms of use are not known" );
			CsaveData.AgreementVer = terms.version;
			Console.WriteLine( "aftersplash: master data received, terms of use version " + terms.version + " agreed" );
		}

		public static MonoBehaviour Start( string scene )
		{
			switch( scene ){
				case "game": return Game();
				case "auth": return Auth();
				case "https": return Https();
				default: throw new ArgumentException( "unknown scene: " + scene + " (game, auth, https)" );
			}
		}
	}
}
