// Stand-in for Unity's player loop (UnityEngine). StandInPlayer exists only in the stand-in: it is
// the entry that the host and the tests use to run frames; Unity has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives a scripted scene frame by frame. Static lists hold the registered objects, the
	/// running coroutines and the queued destroys, while sets record which components have had
	/// Awake, OnEnable and Start, so each message is sent once until Retire or Deactivate clears
	/// the entry. Message methods are found by reflection and cached by type and name. Each
	/// Coroutine keeps a stack of nested enumerators, the value it waits on and the frame it last
	/// moved, so it advances at most once a frame. Unlike Unity's player loop, no FixedUpdate is
	/// ever sent.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _root;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal object _wait;
		internal float _waitUntil = -1f;
		internal bool _done;
		internal int _frame;
	}

	/// <summary>
	/// STAND-IN ONLY. Runs the frames: Start, Update, coroutines, LateUpdate, then the destroys
	/// queued during the frame. Awake and OnEnable run when an object is created or activated.
	/// </summary>
	public static class StandInPlayer
	{
		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<Object> _destroyQueue = new List<Object>();
		private static readonly HashSet<Component> _awoken = new HashSet<Component>();
		private static readonly HashSet<Component> _started = new HashSet<Component>();
		private static readonly HashSet<Component> _onEnabled = new HashSet<Component>();
		private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();

		/// <summary>Exceptions that scripts threw; logged and swallowed, as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Objects alive in the scene, in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects(){ return _objects.Where( o => !o._destroyed ).ToList(); }

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			Time.Advance();
			Input.FrameBegin();
			List<Behaviour> live = LiveBehaviours();
			foreach( Behaviour b in live ){
				if( !_started.Contains( b ) && b.isActiveAndEnabled && !b._destroyed ){
					_started.Add( b );
					object r = Send( b, "Start" );
					if( r is IEnumerator && b is MonoBehaviour ) StartCoroutine( (MonoBehaviour)b, (IEnumerator)r );
				}
			}
			foreach( Behaviour b in live ){ if( b.isActiveAndEnabled && !b._destroyed ) Send( b, "Update" ); }
			foreach( Coroutine co in _coroutines.ToList() ){ Step( co ); }
			_coroutines.RemoveAll( c => c._done );
			foreach( Behaviour b in live ){ if( b.isActiveAndEnabled && !b._destroyed ) Send( b, "LateUpdate" ); }
			while( _destroyQueue.Count > 0 ){
				Object o = _destroyQueue[ 0 ];
				_destroyQueue.RemoveAt( 0 );
				DestroyNow( o );
			}
		}

		/// <summary>Runs n frames.</summary>
		public static void Frames( int n ){ for( int i = 0; i < n; i++ ) Frame(); }

		/// <summary>Runs frames until the condition holds or the real-time limit passes; true if it held.</summary>
		public static bool RunUntil( Func<bool> condition, float seconds = 10f )
		{
			DateTime end = DateTime.UtcNow.AddSeconds( seconds );
			while( !condition() ){
				if( DateTime.UtcNow > end ) return false;
				Frame();
				System.Threading.Thread.Sleep( 1 );
			}
			return true;
		}

		/// <summary>Destroys every object and forgets all state (between tests).</summary>
		public static void Reset()
		{
			foreach( GameObject go in _objects.ToList() ){ if( go.transform.parent == null ) DestroyNow( go ); }
			_objects.Clear();
			_coroutines.Clear();
			_destroyQueue.Clear();
			_awoken.Clear();
			_started.Clear();
			_onEnabled.Clear();
			Exceptions.Clear();
		}

		private static List<Behaviour> LiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach( GameObject go in _objects.ToList() ){
				if( go._destroyed || !go.activeInHierarchy ) continue;
				foreach( Component c in go._components.ToList() ){
					if( c is Behaviour && _awoken.Contains( c ) ) list.Add( (Behaviour)c );
				}
			}
			return list;
		}

		internal static void Register( GameObject go ){ _objects.Add( go ); }

		/// <summary>Brings a finished copy (from a prefab) into the scene: register, then Awake/OnEnable.</summary>
		internal static void Spawn( GameObject root )
		{
			foreach( GameObject go in Subtree( root ) ){
				go._isAsset = false;
				_objects.Add( go );
			}
			if( root.activeInHierarchy ) Activate( root );
		}

		internal static void ComponentAdded( Component c )
		{
			if( c._gameObject.activeInHierarchy ) Wake( c );
		}

		internal static void ActiveChanged( GameObject go, bool active )
		{
			if( active ) Activate( go ); else Deactivate( go );
		}

		internal static void ParentChanged( GameObject go, bool wasActive )
		{
			if( go._isAsset ) return;
			bool now = go.activeInHierarchy;
			if( now != wasActive ) ActiveChanged( go, now );
		}

		internal static void EnabledChanged( Behaviour b )
		{
			if( !b._gameObject.activeInHierarchy ) return;
			if( b.enabled ) Wake( b );
			else if( _onEnabled.Remove( b ) ) Send( b, "OnDisable" );
		}

		private static void Activate( GameObject go )
		{
			foreach( GameObject g in Subtree( go ) ){
				if( !g.activeInHierarchy ) continue;
				foreach( Component c in g._components.ToList() ){ Wake( c ); }
			}
		}

		private static void Wake( Component c )
		{
			if( c._destroyed || !c._gameObject.activeInHierarchy ) return;
			if( _awoken.Add( c ) ) Send( c, "Awake" );
			Behaviour b = c as Behaviour;
			if( b != null && b.enabled && !b._destroyed && b._gameObject.activeInHierarchy && _onEnabled.Add( b ) ) Send( b, "OnEnable" );
		}

		private static void Deactivate( GameObject go )
		{
			foreach( GameObject g in Subtree( go ) ){
				foreach( Component c in g._components.ToList() ){
					if( _onEnabled.Remove( c ) ) Send( c, "OnDisable" );
				}
			}
			// Unity stops the coroutines of a deactivated object.
			foreach( Coroutine co in _coroutines ){ if( !co._owner.gameObject.activeInHierarchy ) co._done = true; }
		}

		private static List<GameObject> Subtree( GameObject root )
		{
			List<GameObject> list = new List<GameObject> { root };
			for( int i = 0; i < list.Count; i++ ){
				foreach( Transform c in list[ i ].transform ){ list.Add( c.gameObject ); }
			}
			return list;
		}

		internal static void QueueDestroy( Object o )
		{
			if( (object)o != null && !_destroyQueue.Contains( o ) ) _destroyQueue.Add( o );
		}

		internal static void DestroyNow( Object o )
		{
			if( (object)o == null || o._destroyed ) return;
			GameObject go = o as GameObject;
			if( go != null ){
				List<GameObject> tree = Subtree( go );
				foreach( GameObject g in tree ){
					foreach( Component c in g._components.ToList() ){ Retire( c ); }
				}
				foreach( GameObject g in tree ){ g._destroyed = true; _objects.Remove( g ); }
				if( go.transform.parent != null ) go.transform.parent._children.Remove( go.transform );
				return;
			}
			Component comp = o as Component;
			if( comp != null ){
				Retire( comp );
				comp._gameObject._components.Remove( comp );
				return;
			}
			o._destroyed = true;
		}

		private static void Retire( Component c )
		{
			if( _onEnabled.Remove( c ) ) Send( c, "OnDisable" );
			if( _awoken.Remove( c ) ) Send( c, "OnDestroy" );
			_started.Remove( c );
			c._destroyed = true;
			foreach( Coroutine co in _coroutines ){ if( co._owner == (object)c ) co._done = true; }
		}

		/// <summary>Calls a parameterless message method (any visibility) and returns its result.</summary>
		internal static object Send( Component c, string message )
		{
			Type type = c.GetType();
			string key = type.FullName + "." + message;
			MethodInfo m;
			if( !_messages.TryGetValue( key, out m ) ){
				for( Type t = type; t != null && m == null; t = t.BaseType ){
					m = t.GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null );
				}
				_messages[ key ] = m;
			}
			if( m == null ) return null;
			try {
				return m.Invoke( c, null );
			} catch( TargetInvocationException e ){
				Report( e.InnerException );
				return null;
			}
		}

		private static void Report( Exception e )
		{
			Exceptions.Add( e );
			Debug.LogException( e );
		}

		internal static Coroutine StartCoroutine( MonoBehaviour owner, IEnumerator routine )
		{
			Coroutine co = new Coroutine { _owner = owner, _root = routine };
			co._stack.Push( routine );
			_coroutines.Add( co );
			Advance( co );
			return co;
		}

		private static void Step( Coroutine co )
		{
			if( co._done ) return;
			if( co._owner._destroyed || !co._owner.gameObject.activeInHierarchy ){ co._done = true; return; }
			if( co._frame == Time.frameCount || !Ready( co ) ) return;
			Advance( co );
		}

		private static bool Ready( Coroutine co )
		{
			object w = co._wait;
			if( w == null ) return true;
			if( w is WaitForSeconds ){
				if( co._waitUntil < 0f ) co._waitUntil = Time.time + ((WaitForSeconds)w)._seconds;
				return Time.time >= co._waitUntil;
			}
			if( w is AsyncOperation ) return ((AsyncOperation)w).isDone;
			if( w is Coroutine ) return ((Coroutine)w)._done;
			if( w is CustomYieldInstruction ) return !((CustomYieldInstruction)w).keepWaiting;
			if( w is Networking.UnityWebRequest ) return ((Networking.UnityWebRequest)w).isDone;
			// Any other yielded object, such as WaitForEndOfFrame if one is yielded, resumes on
			// the next frame in this stub; Unity resumes WaitForEndOfFrame at the end of the same
			// frame.
			return true;
		}

		/// <summary>Moves the coroutine on to its next yield; a yielded IEnumerator runs nested.</summary>
		private static void Advance( Coroutine co )
		{
			co._wait = null;
			co._waitUntil = -1f;
			co._frame = Time.frameCount;
			while( co._stack.Count > 0 ){
				IEnumerator top = co._stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch( Exception e ){
					Report( e );
					co._done = true;
					return;
				}
				if( !more ){ co._stack.Pop(); continue; }
				if( top.Current is IEnumerator ){ co._stack.Push( (IEnumerator)top.Current ); continue; }
				co._wait = top.Current;
				if( co._wait is WaitForSeconds ) co._waitUntil = Time.time + ((WaitForSeconds)co._wait)._seconds;
				return;
			}
			co._done = true;
		}

		/// <summary>Delivers a pointer press to the object, as Unity's input module does after its raycast.</summary>
		public static void PointerDown( GameObject target )
		{
			EventSystems.PointerEventData data = PointerData( target );
			EventSystems.ExecuteEvents.ExecuteHierarchy( target, data, EventSystems.ExecuteEvents.pointerDownHandler );
		}

		/// <summary>Delivers the release and, over the same object, the click.</summary>
		public static void PointerUp( GameObject target )
		{
			EventSystems.PointerEventData data = PointerData( target );
			EventSystems.ExecuteEvents.ExecuteHierarchy( target, data, EventSystems.ExecuteEvents.pointerUpHandler );
			// The click is sent to the target even without an earlier PointerDown. Unity's input
			// module sends a click only when the press and the release land on the same object.
			EventSystems.ExecuteEvents.ExecuteHierarchy( target, data, EventSystems.ExecuteEvents.pointerClickHandler );
		}

		private static EventSystems.PointerEventData PointerData( GameObject target )
		{
			Vector3 p = target.transform.position;
			return new EventSystems.PointerEventData( null ) { position = new Vector2( p.x, p.y ) };
		}
	}
}
