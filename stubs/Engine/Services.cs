// Stand-in for Unity's services (UnityEngine): Time, Debug, Application, PlayerPrefs, Input,
// yield instructions, cameras, gizmos and the art asset types, which draw nothing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		private static readonly Stopwatch _clock = Stopwatch.StartNew();
		/// <summary>A fixed step of one 30th of a second, so runs repeat.</summary>
		public const float StandInStep = 1f / 30f;
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Unlike Unity, whose deltaTime is the measured length of the last frame, this stub always
		/// gives the fixed step times timeScale, so at timeScale 1 every frame lasts about 0.0333
		/// seconds.
		/// </summary>
		public static float deltaTime { get { return StandInStep * timeScale; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }
		internal static void Advance(){ frameCount++; time += deltaTime; }
	}

	public static class Debug
	{
		public static void Log( object message ){ Console.WriteLine( message ); }
		public static void LogWarning( object message ){ Console.WriteLine( "Warning: " + message ); }
		public static void LogError( object message ){ Console.WriteLine( "Error: " + message ); }
		public static void LogException( Exception e ){ Console.WriteLine( "Exception: " + e ); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The stand-in plays an Android device. STAND-IN ONLY: the setter, which Unity has not; a test may set another.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		/// <summary>STAND-IN ONLY: the setter, which Unity has not.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Always true here; Unity gives false in the editor outside Play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { return StandInSettings.DataPath; } }
		public static void OpenURL( string url ){ Console.WriteLine( "OpenURL: " + url ); }
	}

	/// <summary>
	/// STAND-IN ONLY. Folders that the host or the tests set: where PlayerPrefs and persistent
	/// data live, and where Resources are read from.
	/// </summary>
	public static class StandInSettings
	{
		private static string _dataPath;
		public static string DataPath
		{
			get { if( _dataPath == null ) DataPath = Path.Combine( Path.GetTempPath(), "standin-player" ); return _dataPath; }
			set { _dataPath = value; Directory.CreateDirectory( value ); PlayerPrefs.Reload(); }
		}
		private static string _resourcesPath;
		/// <summary>Defaults to 001_Taiko/Resources, found upward from the program's folder.</summary>
		public static string ResourcesPath
		{
			get {
				if( _resourcesPath == null ){
					for( DirectoryInfo d = new DirectoryInfo( AppContext.BaseDirectory ); d != null; d = d.Parent ){
						string p = Path.Combine( d.FullName, "001_Taiko", "Resources" );
						if( Directory.Exists( p ) ){ _resourcesPath = p; break; }
					}
				}
				return _resourcesPath ?? "Resources";
			}
			set { _resourcesPath = value; }
		}
	}

	/// <summary>Kept as JSON in a file in StandInSettings.DataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, JsonElement> _prefs;
		private static string FilePath { get { return Path.Combine( StandInSettings.DataPath, "playerprefs.json" ); } }

		internal static void Reload(){ _prefs = null; }
		private static Dictionary<string, JsonElement> Prefs
		{
			get {
				if( _prefs == null ){
					_prefs = File.Exists( FilePath )
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>( File.ReadAllText( FilePath ) )
						: new Dictionary<string, JsonElement>();
				}
				return _prefs;
			}
		}
		private static void Set( string key, object value )
		{
			Prefs[ key ] = JsonSerializer.SerializeToElement( value );
			// Each set writes the whole file at once, whereas Unity keeps PlayerPrefs in memory
			// and writes them on Save or when the application quits.
			Save();
		}
		public static void Save(){ File.WriteAllText( FilePath, JsonSerializer.Serialize( Prefs ) ); }
		public static void DeleteKey( string key ){ if( Prefs.Remove( key ) ) Save(); }
		public static void SetString( string key, string value ){ Set( key, value ?? "" ); }
		public static string GetString( string key, string defaultValue = "" )
		{
			JsonElement e;
			return Prefs.TryGetValue( key, out e ) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2,
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
		public float updateInterval { get; set; }
		public Vector3 userAcceleration { get; set; }
		public Quaternion attitude { get; set; } = Quaternion.identity;
	}

	/// <summary>Key state that the host's typed commands set: a key is down for one frame.</summary>
	public static class Input
	{
		private static readonly HashSet<KeyCode> _queued = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
		public static Gyroscope gyro { get; } = new Gyroscope();
		public static bool GetKeyDown( KeyCode key ){ return _down.Contains( key ); }
		public static bool GetKeyUp( KeyCode key ){ return _up.Contains( key ); }

		/// <summary>STAND-IN ONLY: presses a key during the next frame.</summary>
		public static void StandInPress( KeyCode key ){ _queued.Add( key ); }
		internal static void FrameBegin()
		{
			_up.Clear();
			_up.UnionWith( _down );
			_down.Clear();
			_down.UnionWith( _queued );
			_queued.Clear();
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds( float seconds ){ _seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext(){ return keepWaiting; }
		public void Reset(){ }
	}
	public class AsyncOperation : YieldInstruction
	{
		public virtual bool isDone { get; internal set; }
		/// <summary>
		/// Only 0 or 1 here; Unity reports fractional progress while an operation loads.
		/// </summary>
		public virtual float progress { get { return isDone ? 1f : 0f; } }
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// Gives whichever Camera the object search finds first; Unity gives the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; } = true;
		public float aspect { get; set; } = Cconstants.Aspect;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;

		/// <summary>Orthographic mapping: the camera's view is 0..1 on x and y, z is the depth.</summary>
		public Vector3 WorldToViewportPoint( Vector3 p )
		{
			Vector3 c = transform.position;
			float h = orthographicSize * 2f, w = aspect * h;
			// Ignores the camera's rotation and gives z as a plain world-z difference; Unity
			// applies the camera's full transform and gives z as the distance along its view
			// direction.
			return new Vector3( (p.x - c.x) / w + 0.5f, (p.y - c.y) / h + 0.5f, p.z - c.z );
		}
		public Vector3 ViewportToWorldPoint( Vector3 v )
		{
			Vector3 c = transform.position;
			float h = orthographicSize * 2f, w = aspect * h;
			return new Vector3( (v.x - 0.5f) * w + c.x, (v.y - 0.5f) * h + c.y, v.z + c.z );
		}
	}
	internal static class Cconstants { public const float Aspect = 640f / 1136f; }

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine( Vector3 from, Vector3 to ){ }
	}

	/// <summary>Art assets: blank placeholders named after their Resources path.</summary>
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
	public class Texture2D : Texture { }
	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
	}
	public class AudioClip : Object
	{
		public float length { get; set; }
	}
	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
		public byte[] bytes { get; internal set; } = new byte[0];
	}
}

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "StandIn Device"; } }
	}
}
