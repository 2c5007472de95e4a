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
		/// <summary>The in-process server stand-in; null when STANDIN_SERVER_URL names another.</summary>
		public static StubServer.StandInServer Server;

		public static int Main( string[] args )
		{
			if( args.Length < 1 ){
				Console.WriteLine( "usage: dotnet run --project host -- <game|auth|https>" );
				return 2;
			}
			// The in-process server starts empty each run, so by default the device starts empty too.
			StandInSettings.DataPath = Environment.GetEnvironmentVariable( "STANDIN_DATA" ) ?? System.IO.Path.Combine( System.IO.Path.GetTempPath(), "standin-host", Guid.NewGuid().ToString( "N" ) );
			string url = Environment.GetEnvironmentVariable( "STANDIN_SERVER_URL" );
			if( string.IsNullOrEmpty( url ) ){
				Server = StubServer.StandInServer.Start();
				Server.StoreDelivered = UnityEngine.Purchasing.StandInStore.Delivered;
				url = Server.Url;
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
			if( Server != null ) Server.Dispose();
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
				case "cancel":
					TouchScreenKeyboard.StandInCancel();
					break;
				case "tap":
					Touch( rest, 1 );
					break;
				case "hold":
					Touch( rest, 45 );
					break;
				case "flow":
					Flow( rest );
					break;
				case "aftersplash":
					Scenes.AfterSplash();
					break;
				case "shop":
					Shop( (CpurchaseView.eType)Enum.Parse( typeof(CpurchaseView.eType), rest ) );
					break;
				case "work":
					Work( (Cwork.eType)Enum.Parse( typeof(Cwork.eType), rest ) );
					break;
				case "codepublish":
					// As the flow that offers the form (not in this build) opens it.
					UnityEngine.Object.Instantiate( Resources.Load<GameObject>( "flow/code_publish" ) ).name = "code_publish";
					break;
				case "maintenance":
					if( Server == null ) throw new ArgumentException( "the server runs in another host" );
					// As the server's operator does: "on <message>" or "off".
					if( rest != "off" && !rest.StartsWith( "on" ) ) throw new ArgumentException( "maintenance on <message> | off" );
					Server.Maintenance = rest == "off" ? null : rest.Substring( 2 ).Trim();
					Console.WriteLine( "maintenance: " + (Server.Maintenance == null ? "off" : "on, " + Server.Maintenance) );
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
		/// "flow &lt;name&gt; [from &lt;flow&gt;] [next &lt;flow&gt;]" loads a flow through the flow manager,
		/// as the editor opens a scene, and runs frames until the running flow has gone. "from"
		/// names the previous flow and "next" sets CmenuStatus.NextFlow, as flows not in this build do.
		/// </summary>
		private static void Flow( string rest )
		{
			string[] p = rest.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
			if( p.Length % 2 == 0 ) throw new ArgumentException( "flow <name> [from <flow>] [next <flow>]" );
			eFlowList flow = FlowName( p[ 0 ] ), prev = eFlowList.non;
			for( int i = 1; i < p.Length; i += 2 ){
				eFlowList named = FlowName( p[ i + 1 ] );
				if( p[ i ] == "next" ){
					CmenuStatus.NextFlow = named;
				}else if( p[ i ] == "from" ){
					prev = named;
				}else{
					throw new ArgumentException( "flow takes from or next, not " + p[ i ] );
				}
			}
			if( CflowManager.Instance == null ) throw new ArgumentException( "no flow manager (the game scene has one)" );
			CflowBase running = UnityEngine.Object.FindObjectOfType<CflowBase>();
			if( CflowManager.Instance.ChangeFlow( flow, prev ) && running != null ){
				StandInPlayer.RunUntil( () => running == null );
			}
			// The offering flow opens the item box on the orbs (after the running flow's Term, which resets it).
			if( prev == eFlowList.training_offering ) CitemBoxFlow.SetCategory( 4 );
		}

		private static eFlowList FlowName( string name )
		{
			eFlowList flow;
			if( !Enum.TryParse( name, out flow ) || !Enum.IsDefined( typeof(eFlowList), flow ) ) throw new ArgumentException( "no flow " + name );
			return flow;
		}

		/// <summary>
		/// Opens the shop as its openers (not in this build) do: the types other than purchase first
		/// take the player's shop rows from the server.
		/// </summary>
		private static void Shop( CpurchaseView.eType type )
		{
			if( type != CpurchaseView.eType.purchase ){
				bool done = false;
				LorvariaWebManager.Instance.RequestShopList( ( r, c ) => { CpurchaseView.Instance.SetShopData( r.shopData ); done = true; } );
				StandInPlayer.RunUntil( () => done );
			}
			CpurchaseView.Instance.Open( type );
		}

		/// <summary>Opens the work cover on a screen type, as the flow that owns it (not in this build) does.</summary>
		private static void Work( Cwork.eType type )
		{
			Cwork work = UnityEngine.Object.FindObjectOfType<Cwork>();
			if( work == null ){
				work = UnityEngine.Object.Instantiate( Resources.Load<GameObject>( "cover/work" ) ).GetComponent<Cwork>();
				work.name = "work";
			}
			work.SetType( type );
			work.Open();
		}

		/// <summary>
		/// One touch, held for frames, on each object of a space-separated list of paths, as one
		/// finger reaches every object under it.
		/// </summary>
		private static void Touch( string paths, int frames )
		{
			GameObject[] targets = paths.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries ).Select( Object ).ToArray();
			foreach( GameObject target in targets ) StandInPlayer.PointerDown( target );
			StandInPlayer.Frames( frames );
			foreach( GameObject target in targets ) StandInPlayer.PointerUp( target );
		}

		/// <summary>
		/// The active object at a path; "name[n]" in a path is the n-th (from 0) of the siblings of
		/// that name, as dump shows them.
		/// </summary>
		private static GameObject Object( string path )
		{
			Transform t = null;
			foreach( string part in path.Trim( '/' ).Split( '/' ) ){
				int at = part.EndsWith( "]" ) ? part.LastIndexOf( '[' ) : -1;
				string name = at < 0 ? part : part.Substring( 0, at );
				int n = at < 0 ? 0 : int.Parse( part.Substring( at + 1, part.Length - at - 2 ) );
				t = Siblings( t ).Where( s => s.gameObject.name == name ).ElementAtOrDefault( n );
				if( t == null ) break;
			}
			if( t == null || !t.gameObject.activeInHierarchy ) throw new ArgumentException( "no active object " + path );
			return t.gameObject;
		}

		/// <summary>The children of parent in order, or the active scene roots for null.</summary>
		private static IEnumerable<Transform> Siblings( Transform parent )
		{
			if( parent != null ) return Enumerable.Range( 0, parent.childCount ).Select( parent.GetChild );
			return StandInPlayer.SceneObjects().Where( g => g.transform.parent == null && g.activeSelf ).Select( g => g.transform );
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

		/// <summary>The object's path, with "[n]" after a name that an earlier sibling shares.</summary>
		private static string Path( GameObject go )
		{
			Transform parent = go.transform.parent;
			int n = Siblings( parent ).TakeWhile( s => s != go.transform ).Count( s => s.gameObject.name == go.name );
			string name = n > 0 ? go.name + "[" + n + "]" : go.name;
			return parent == null ? name : Path( parent.gameObject ) + "/" + name;
		}
	}
}
