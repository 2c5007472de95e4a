// The start: starts the server stand-in (unless STANDIN_SERVER_URL names another), builds the
// scene and reads typed commands, one a line. After each command it runs frames until no web
// request is in flight.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Host
{
	public static class Program
	{
		public static int Main( string[] args )
		{
			if( args.Length < 1 ){
				Console.WriteLine( "usage: dotnet run --project host -- <game|auth|https>" );
				return 2;
			}
			// The in-process server starts empty each run, so by default the device starts empty too.
			StandInSettings.DataPath = Environment.GetEnvironmentVariable( "STANDIN_DATA" ) ?? System.IO.Path.Combine( System.IO.Path.GetTempPath(), "standin-host", Guid.NewGuid().ToString( "N" ) );
			string url = Environment.GetEnvironmentVariable( "STANDIN_SERVER_URL" );
			StubServer.StandInServer server = null;
			if( string.IsNullOrEmpty( url ) ){
				server = StubServer.StandInServer.Start();
				server.StoreDelivered = UnityEngine.Purchasing.StandInStore.Delivered;
				url = server.Url;
			}
			Console.WriteLine( "server: " + url );
			Scenes.UseServer( url );
			MonoBehaviour screen = Scenes.Start( args[ 0 ] );
			Settle();
			string line;
			while( (line = Console.ReadLine()) != null ){
				line = line.Trim();
				if( line.Length == 0 || line.StartsWith( "#" ) ) continue;
				if( line == "quit" ) break;
				try {
					Run( line, screen );
				} catch( Exception e ){
					Console.WriteLine( "error: " + e.Message );
				}
				Settle();
			}
			if( server != null ) server.Dispose();
			return 0;
		}

		/// <summary>Carries out one typed command.</summary>
		public static void Run( string line, MonoBehaviour screen )
		{
			string[] parts = line.Split( new[] { ' ' }, 2 );
			string rest = parts.Length > 1 ? parts[ 1 ] : "";
			switch( parts[ 0 ] ){
				case "frames":
					StandInPlayer.Frames( int.Parse( rest ) );
					break;
				case "dump":
					Console.Write( Dump() );
					break;
				case "call":
					MethodInfo m = screen.GetType().GetMethod( rest, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null );
					if( m == null ) throw new ArgumentException( "no public method " + rest + " on " + screen.GetType().Name );
					m.Invoke( screen, null );
					break;
				case "type":
					Type( rest );
					break;
				case "tap":
					StandInPlayer.PointerDown( Object( rest ) );
					StandInPlayer.Frame();
					StandInPlayer.PointerUp( Object( rest ) );
					break;
				case "hold":
					StandInPlayer.PointerDown( Object( rest ) );
					StandInPlayer.Frames( 45 );
					StandInPlayer.PointerUp( Object( rest ) );
					break;
				case "flow":
					Flow( rest );
					break;
				case "aftersplash":
					Scenes.AfterSplash();
					break;
				case "key":
					Input.StandInPress( (KeyCode)Enum.Parse( typeof(KeyCode), rest ) );
					StandInPlayer.Frame();
					break;
				default:
					throw new ArgumentException( "unknown command: " + parts[ 0 ] );
			}
		}

		/// <summary>
		/// "type &lt;text&gt;" while the on-screen keyboard is open types into it and presses done;
		/// otherwise "type &lt;field&gt; &lt;text&gt;" sets the input field, then ends the edit as the user would.
		/// </summary>
		private static void Type( string rest )
		{
			if( TouchScreenKeyboard.visible ){
				TouchScreenKeyboard.StandInType( rest );
				return;
			}
			string[] p = rest.Split( new[] { ' ' }, 2 );
			InputField field = Object( p[ 0 ] ).GetComponent<InputField>();
			if( field == null ) throw new ArgumentException( p[ 0 ] + " is not an input field" );
			field.text = p.Length > 1 ? p[ 1 ] : "";
			field.onEndEdit.Invoke( field.text );
		}

		/// <summary>
		/// "flow &lt;name&gt;" loads a flow through the flow manager, as the editor opens a scene,
		/// and runs frames until the running flow has gone.
		/// </summary>
		private static void Flow( string name )
		{
			eFlowList flow;
			if( !Enum.TryParse( name, out flow ) || !Enum.IsDefined( typeof(eFlowList), flow ) ) throw new ArgumentException( "no flow " + name );
			if( CflowManager.Instance == null ) throw new ArgumentException( "no flow manager (the game scene has one)" );
			CflowBase running = UnityEngine.Object.FindObjectOfType<CflowBase>();
			if( CflowManager.Instance.ChangeFlow( flow ) && running != null ){
				StandInPlayer.RunUntil( () => running == null );
			}
		}

		/// <summary>An active object by path; "row#2" names the third active child called row.</summary>
		private static GameObject Object( string path )
		{
			string[] p = path.Split( '#' );
			GameObject go = GameObject.Find( p[ 0 ] );
			if( go != null && p.Length > 1 ){
				go = go.transform.parent.Cast<Transform>().Where( t => t.name == go.name && t.gameObject.activeInHierarchy ).Select( t => t.gameObject ).ElementAtOrDefault( int.Parse( p[ 1 ] ) );
			}
			if( go == null ) throw new ArgumentException( "no active object " + path );
			return go;
		}

		/// <summary>Runs frames until no request has been in flight for a few frames.</summary>
		public static void Settle()
		{
			int idle = 0;
			DateTime end = DateTime.UtcNow.AddSeconds( 20 );
			while( idle < 5 && DateTime.UtcNow < end ){
				StandInPlayer.Frame();
				if( StandInWeb.InFlight > 0 ){
					idle = 0;
					System.Threading.Thread.Sleep( 2 );
				}else{
					idle++;
				}
			}
		}

		/// <summary>What the screen shows now: the texts of the active objects.</summary>
		public static string Dump()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach( GameObject go in StandInPlayer.SceneObjects() ){
				if( !go.activeInHierarchy ) continue;
				Text text = go.GetComponent<Text>();
				if( text != null && text.enabled ) sb.Append( Path( go ) ).Append( ": " ).Append( text.text ).Append( '\n' );
				InputField input = go.GetComponent<InputField>();
				if( input != null ) sb.Append( Path( go ) ).Append( " [input]: " ).Append( input.text ).Append( '\n' );
			}
			return sb.ToString();
		}

		private static string Path( GameObject go )
		{
			return go.transform.parent == null ? go.name : Path( go.transform.parent.gameObject ) + "/" + go.name;
		}
	}
}
