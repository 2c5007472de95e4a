// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with the lifecycle messages that StandInPlayer drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The object model keeps StandInPlayer informed. Each non-asset GameObject registers itself on
	/// construction, and added components, activation and enable changes, and reparenting are
	/// reported to it, while Destroy only queues the object. A destroyed object compares equal to
	/// null and is skipped by the GetComponent lookups. Prefab assets (_isAsset) skip the
	/// registration and the component, activation and enable reports.
	/// </summary>
	public class Object
	{
		private static int _nextId = 1;
		private readonly int _id = _nextId++;
		internal bool _destroyed;

		public string name { get; set; }

		public int GetInstanceID(){ return _id; }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==( Object a, Object b )
		{
			bool aNull = (object)a == null || a._destroyed;
			bool bNull = (object)b == null || b._destroyed;
			if( aNull || bNull ){
				return aNull && bNull;
			}
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ){ return !(a == b); }
		public static implicit operator bool( Object o ){ return o != null; }
		public override bool Equals( object o ){ return o is Object ? this == (Object)o : (o == null && _destroyed); }
		public override int GetHashCode(){ return _id; }
		public override string ToString(){ return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroys at the end of the frame, as Unity does.</summary>
		public static void Destroy( Object obj, float t = 0f ){ StandInPlayer.QueueDestroy( obj ); }
		/// <summary>
		/// Empty in this stub, whereas Unity marks the object to survive the loading of a new
		/// scene.
		/// </summary>
		public static void DontDestroyOnLoad( Object target ){ }

		public static T Instantiate<T>( T original ) where T : Object { return (T)Prefabs.Clone( original, null ); }
		public static T Instantiate<T>( T original, Transform parent ) where T : Object { return (T)Prefabs.Clone( original, parent ); }
		/// <summary>
		/// worldPositionStays is ignored here: the copy is cloned under the parent just as in the
		/// two-argument overload. In Unity the flag chooses between keeping the world position and
		/// placing the copy relative to the parent.
		/// </summary>
		public static T Instantiate<T>( T original, Transform parent, bool worldPositionStays ) where T : Object { return (T)Prefabs.Clone( original, parent ); }
		public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation ) where T : Object
		{
			T copy = (T)Prefabs.Clone( original, null );
			Transform t = copy is GameObject ? ((GameObject)(Object)copy).transform : ((Component)(Object)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		public static Object Instantiate( Object original ){ return Prefabs.Clone( original, null ); }
		public static Object Instantiate( Object original, Transform parent ){ return Prefabs.Clone( original, parent ); }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach( GameObject go in StandInPlayer.SceneObjects() ){
				if( go.activeInHierarchy ){
					T c = go.GetComponent( typeof(T) ) as T;
					if( c != null ) return c;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		/// <summary>A prefab asset: kept out of the scene, its scripts never run.</summary>
		internal bool _isAsset;
		private Transform _transform;

		public GameObject() : this( "New Game Object" ){ }
		public GameObject( string name ) : this( name, false ){ }
		public GameObject( string name, params Type[] components ) : this( name, false )
		{
			foreach( Type t in components ){ AddComponent( t ); }
		}
		internal GameObject( string name, bool isAsset )
		{
			this.name = name;
			_isAsset = isAsset;
			_transform = new Transform();
			AttachComponent( _transform );
			if( !isAsset ) StandInPlayer.Register( this );
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return !_destroyed && _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive( bool value )
		{
			if( _activeSelf == value ) return;
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			if( !_isAsset && wasActive != activeInHierarchy ) StandInPlayer.ActiveChanged( this, activeInHierarchy );
		}

		/// <summary>Replaces the plain Transform by a RectTransform, as a UI object has.</summary>
		internal void UseRectTransform()
		{
			if( _transform is RectTransform ) return;
			RectTransform rt = new RectTransform();
			_transform.MoveTo( rt );
			_components[ _components.IndexOf( _transform ) ] = rt;
			rt._gameObject = this;
			_transform = rt;
		}

		internal void AttachComponent( Component c )
		{
			c._gameObject = this;
			c.name = name;
			_components.Add( c );
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof(T) ); }
		public Component AddComponent( Type type )
		{
			if( type == typeof(RectTransform) ){ UseRectTransform(); return _transform; }
			Component c = (Component)Activator.CreateInstance( type, true );
			AttachComponent( c );
			if( !_isAsset ) StandInPlayer.ComponentAdded( c );
			return c;
		}

		public T GetComponent<T>(){ return (T)(object)GetComponent( typeof(T) ); }
		public Component GetComponent( Type type )
		{
			foreach( Component c in _components ){
				if( type.IsInstanceOfType( c ) && !c._destroyed ) return c;
			}
			return null;
		}
		public Component GetComponent( string type )
		{
			return _components.FirstOrDefault( c => c.GetType().Name == type && !c._destroyed );
		}
		public T[] GetComponents<T>(){ return _components.Where( c => c is T && !c._destroyed ).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>( bool includeInactive = false ){ return GetComponentsInChildren<T>( includeInactive ).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			List<T> list = new List<T>();
			Collect( this, includeInactive, list );
			return list.ToArray();
		}
		private static void Collect<T>( GameObject go, bool includeInactive, List<T> list )
		{
			if( !includeInactive && !go.activeInHierarchy ) return;
			list.AddRange( go.GetComponents<T>() );
			foreach( Transform child in go.transform ){ Collect( child.gameObject, includeInactive, list ); }
		}

		/// <summary>Finds an active object by name, or by path from a root ("a/b/c").</summary>
		public static GameObject Find( string name )
		{
			foreach( GameObject go in StandInPlayer.SceneObjects() ){
				if( !go.activeInHierarchy ) continue;
				if( name.Contains( "/" ) ){
					string path = name.TrimStart( '/' );
					int cut = path.IndexOf( '/' );
					if( go.transform.parent == null && go.name == path.Substring( 0, cut ) ){
						Transform t = go.transform.Find( path.Substring( cut + 1 ) );
						if( t != null && t.gameObject.activeInHierarchy ) return t.gameObject;
					}
				}else if( go.name == name ){
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		/// <summary>As in Unity, a component's name is its object's.</summary>
		public new string name
		{
			get { return _gameObject != null ? _gameObject.name : base.name; }
			set { base.name = value; if( _gameObject != null ) _gameObject.name = value; }
		}
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public T GetComponent<T>(){ return _gameObject.GetComponent<T>(); }
		public Component GetComponent( Type type ){ return _gameObject.GetComponent( type ); }
		public T GetComponentInChildren<T>( bool includeInactive = false ){ return _gameObject.GetComponentInChildren<T>( includeInactive ); }
		public T[] GetComponentsInChildren<T>( bool includeInactive = false ){ return _gameObject.GetComponentsInChildren<T>( includeInactive ); }
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if( _enabled == value ) return;
				_enabled = value;
				if( _gameObject != null && !_gameObject._isAsset ) StandInPlayer.EnabledChanged( this );
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine( IEnumerator routine ){ return StandInPlayer.StartCoroutine( this, routine ); }
	}

	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		internal void MoveTo( Transform other )
		{
			other._parent = _parent;
			if( _parent != null ) _parent._children[ _parent._children.IndexOf( this ) ] = other;
			foreach( Transform c in _children ){ c._parent = other; other._children.Add( c ); }
			other.localPosition = localPosition;
			other.localScale = localScale;
			other.localRotation = localRotation;
		}

		public Transform parent { get { return _parent; } set { SetParent( value ); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild( int index ){ return _children[ index ]; }
		public IEnumerator GetEnumerator(){ return _children.ToList().GetEnumerator(); }

		public void SetParent( Transform p ){ SetParent( p, true ); }
		public void SetParent( Transform p, bool worldPositionStays )
		{
			Vector3 pos = position;
			bool wasActive = gameObject.activeInHierarchy;
			if( _parent != null ) _parent._children.Remove( this );
			_parent = p;
			if( p != null ) p._children.Add( this );
			if( worldPositionStays ) position = pos;
			StandInPlayer.ParentChanged( gameObject, wasActive );
		}

		/// <summary>Finds a descendant by name or by path ("a/b").</summary>
		public Transform Find( string path )
		{
			Transform t = this;
			foreach( string part in path.Split( '/' ) ){
				if( part.Length == 0 ) continue;
				Transform next = null;
				foreach( Transform c in t._children ){
					if( c.gameObject.name == part ){ next = c; break; }
				}
				if( next == null ) return null;
				t = next;
			}
			return t;
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint( localPosition ); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint( value ); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Inverse( _parent.rotation ) * value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale( _parent.lossyScale, localScale ); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler( value ); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler( value ); } }

		public Vector3 TransformPoint( Vector3 p ){ return position + rotation * Vector3.Scale( lossyScale, p ); }
		public Vector3 InverseTransformPoint( Vector3 p )
		{
			Vector3 s = lossyScale;
			Vector3 d = Inverse( rotation ) * (p - position);
			return new Vector3( s.x != 0f ? d.x / s.x : 0f, s.y != 0f ? d.y / s.y : 0f, s.z != 0f ? d.z / s.z : 0f );
		}
		private static Quaternion Inverse( Quaternion q ){ return new Quaternion( -q.x, -q.y, -q.z, q.w ); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2( 100f, 100f );

		/// <summary>Bottom-left, top-left, top-right, bottom-right, in world space.</summary>
		public void GetWorldCorners( Vector3[] corners )
		{
			// The rectangle is always centred on the transform, as with Unity's default pivot of
			// (0.5, 0.5). This stub has no pivot or anchors, so its results differ from Unity's
			// once a pivot is moved. For example, with sizeDelta (100, 100) on a root at the
			// origin, corner 0 is (-50, -50, 0).
			float w = sizeDelta.x * 0.5f, h = sizeDelta.y * 0.5f;
			corners[ 0 ] = TransformPoint( new Vector3( -w, -h, 0f ) );
			corners[ 1 ] = TransformPoint( new Vector3( -w, h, 0f ) );
			corners[ 2 ] = TransformPoint( new Vector3( w, h, 0f ) );
			corners[ 3 ] = TransformPoint( new Vector3( w, -h, 0f ) );
		}
	}

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage( AttributeTargets.Field | AttributeTargets.Property )]
	public sealed class HideInInspector : Attribute { }
}
