// Stand-in for Unity's serialization (UnityEngine): JsonUtility over public and [SerializeField]
// fields, Instantiate's copy of a hierarchy, and Resources with the prefab loader.
//
// Prefab JSON (001_Taiko/Resources/<path>.json), one object a node:
//   { "name": "Root", "active": true, "rect": false,
//     "position": [x, y, z], "scale": [x, y, z],
//     "components": [ { "type": "CfontObject", "enabled": true, "fields": { "_text": { "ref": "Label" } } } ],
//     "children": [ { "name": "Label", "components": [ { "type": "Text" } ] } ] }
// A field value is plain JSON (numbers, strings, enum names, arrays, objects for structs; vectors
// and colours may be arrays), or { "ref": "path/from/root" } for an object or component of this
// prefab ("" is the root; a component field takes the component of the field's type there), or
// { "res": "Resources/path" } for an asset. "type" is a class name from any loaded assembly;
// fields not named keep Unity's defaults: empty strings, arrays and lists, not null.
// A node { "prefab": "Resources/path", "name": ..., "active": ..., "position": ... } is an instance
// of another prefab (a nested prefab), whose own references stay within it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson( object obj ){ return ToJson( obj, false ); }
		public static string ToJson( object obj, bool prettyPrint )
		{
			if( obj == null ) return "";
			StringBuilder sb = new StringBuilder();
			Fields.Write( sb, obj, obj.GetType() );
			if( !prettyPrint ) return sb.ToString();
			return JsonSerializer.Serialize( JsonDocument.Parse( sb.ToString() ).RootElement, new JsonSerializerOptions { WriteIndented = true } );
		}
		public static T FromJson<T>( string json ){ return (T)FromJson( json, typeof(T) ); }
		public static object FromJson( string json, Type type )
		{
			if( string.IsNullOrEmpty( json ) ) return null;
			JsonElement root;
			try {
				root = JsonDocument.Parse( json ).RootElement;
			} catch( JsonException e ){
				throw new ArgumentException( "JSON parse error: " + e.Message );
			}
			object obj = Activator.CreateInstance( type, true );
			Fields.Fill( obj, root, null );
			Fields.FillDefaults( obj, 0 );
			return obj;
		}
		public static void FromJsonOverwrite( string json, object objectToOverwrite )
		{
			// Unlike FromJson, malformed JSON here throws System.Text.Json's JsonException rather
			// than an ArgumentException, and fields the JSON leaves null are not given empty
			// defaults afterwards.
			Fields.Fill( objectToOverwrite, JsonDocument.Parse( json ).RootElement, null );
		}
	}

	/// <summary>Unity's rules for which fields are serialized, and conversions from JSON.</summary>
	internal static class Fields
	{
		private static readonly Dictionary<Type, FieldInfo[]> _cache = new Dictionary<Type, FieldInfo[]>();

		public static FieldInfo[] Serialized( Type type )
		{
			FieldInfo[] list;
			if( _cache.TryGetValue( type, out list ) ) return list;
			List<FieldInfo> fields = new List<FieldInfo>();
			for( Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType ){
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ){
					if( f.IsInitOnly || f.IsNotSerialized ) continue;
					if( !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null ) continue;
					if( !Serializable( f.FieldType ) ) continue;
					fields.Insert( 0, f );
				}
			}
			list = fields.ToArray();
			_cache[ type ] = list;
			return list;
		}

		public static bool Serializable( Type t )
		{
			if( t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom( t ) ) return true;
			if( t.IsArray ) return t.GetArrayRank() == 1 && Serializable( t.GetElementType() );
			if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ) return Serializable( t.GetGenericArguments()[ 0 ] );
			if( t.IsGenericType || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom( t ) ) return false;
			// Any struct that is not primitive counts as serializable here, with or without
			// [Serializable], while Unity serializes a user-defined struct only when it carries
			// that attribute.
			return t.IsValueType ? !t.IsPrimitive : t.GetCustomAttribute<SerializableAttribute>() != null;
		}

		/// <summary>An empty string, array or list, or a new plain object, where Unity never leaves null.</summary>
		public static object EmptyOf( Type t )
		{
			if( t == typeof(string) ) return "";
			if( t.IsArray ) return Array.CreateInstance( t.GetElementType(), 0 );
			if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ) return Activator.CreateInstance( t );
			if( t.IsClass && !typeof(Object).IsAssignableFrom( t ) ) return Activator.CreateInstance( t, true );
			return null;
		}

		/// <summary>Unity's serializer leaves no null string, array, list or plain object, to a depth of 7.</summary>
		public static void FillDefaults( object obj, int depth = 6 )
		{
			foreach( FieldInfo f in Serialized( obj.GetType() ) ){
				object v = f.GetValue( obj );
				if( v == null ){
					v = EmptyOf( f.FieldType );
					f.SetValue( obj, v );
				}
				// With the default depth of 6, as Prefabs.Build calls it, only the object's own
				// fields get defaults and nothing nested is filled; FromJson starts at 0, so it
				// fills levels 0 through 6 and then stops, where Unity's serializer goes down to
				// ten levels.
				if( depth >= 6 || v == null || v is string || v is Object || f.FieldType.IsPrimitive || f.FieldType.IsEnum ) continue;
				if( v is IList ){
					foreach( object item in (IList)v ) if( item != null && !(item is string) && !(item is Object) && !item.GetType().IsPrimitive && !item.GetType().IsEnum && !item.GetType().IsValueType ) FillDefaults( item, depth + 1 );
				}else if( !f.FieldType.IsValueType ){
					FillDefaults( v, depth + 1 );
				}
			}
		}

		/// <summary>Sets the serialized fields (or, for engine types, writable properties) named in the JSON object.</summary>
		public static void Fill( object obj, JsonElement json, Func<JsonElement, Type, object> reference )
		{
			if( json.ValueKind != JsonValueKind.Object ) return;
			Type type = obj.GetType();
			FieldInfo[] fields = Serialized( type );
			foreach( JsonProperty p in json.EnumerateObject() ){
				FieldInfo f = fields.FirstOrDefault( x => x.Name == p.Name );
				if( f != null ){
					f.SetValue( obj, Convert( p.Value, f.FieldType, reference, f.GetValue( obj ) ) );
					continue;
				}
				PropertyInfo prop = reference == null ? null : type.GetProperty( p.Name, BindingFlags.Instance | BindingFlags.Public );
				if( prop != null && prop.CanWrite ) prop.SetValue( obj, Convert( p.Value, prop.PropertyType, reference, null ) );
			}
		}

		public static object Convert( JsonElement v, Type t, Func<JsonElement, Type, object> reference, object current )
		{
			if( reference != null && v.ValueKind == JsonValueKind.Object && (v.TryGetProperty( "ref", out _ ) || v.TryGetProperty( "res", out _ )) ){
				return reference( v, t );
			}
			if( v.ValueKind == JsonValueKind.Null ) return t == typeof(string) ? "" : (t.IsValueType ? Activator.CreateInstance( t ) : null);
			if( t == typeof(string) ) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if( t == typeof(bool) ) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
			if( t.IsEnum ){
				return v.ValueKind == JsonValueKind.String ? Enum.Parse( t, v.GetString() ) : Enum.ToObject( t, v.GetInt64() );
			}
			if( t.IsPrimitive ){
				string s = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
				if( t == typeof(float) || t == typeof(double) ) return System.Convert.ChangeType( double.Parse( s, System.Globalization.CultureInfo.InvariantCulture ), t );
				if( t == typeof(ulong) ) return ulong.Parse( s, System.Globalization.CultureInfo.InvariantCulture );
				return System.Convert.ChangeType( decimal.Parse( s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture ), t );
			}
			if( t.IsArray ){
				Type e = t.GetElementType();
				if( v.ValueKind != JsonValueKind.Array ) return Array.CreateInstance( e, 0 );
				JsonElement[] items = v.EnumerateArray().ToArray();
				Array a = Array.CreateInstance( e, items.Length );
				for( int i = 0; i < items.Length; i++ ) a.SetValue( Convert( items[ i ], e, reference, null ), i );
				return a;
			}
			if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ){
				IList list = (IList)Activator.CreateInstance( t );
				Type e = t.GetGenericArguments()[ 0 ];
				if( v.ValueKind == JsonValueKind.Array ) foreach( JsonElement item in v.EnumerateArray() ) list.Add( Convert( item, e, reference, null ) );
				return list;
			}
			// A field holding an engine object gets null unless a prefab's ref or res supplies it,
			// so the {"instanceID":n} that Write produces is never looked up when read back.
			if( typeof(Object).IsAssignableFrom( t ) ) return null;
			object obj = current ?? Activator.CreateInstance( t, true );
			if( v.ValueKind == JsonValueKind.Array && t.IsValueType ){
				// A vector or colour written as [x, y, z]: its fields in declaration order.
				FieldInfo[] fs = t.GetFields( BindingFlags.Instance | BindingFlags.Public );
				int i = 0;
				foreach( JsonElement item in v.EnumerateArray() ){
					if( i < fs.Length ) fs[ i ].SetValue( obj, Convert( item, fs[ i ].FieldType, null, null ) );
					i++;
				}
				return obj;
			}
			Fill( obj, v, reference );
			return obj;
		}

		public static void Write( StringBuilder sb, object obj, Type t )
		{
			if( obj == null ) obj = EmptyOf( t );
			// A null engine-object field is written as null here, because EmptyOf gives nothing
			// for Object types; Unity writes such a reference as an instanceID of 0.
			if( obj == null ){ sb.Append( "null" ); return; }
			if( t == typeof(string) ){ sb.Append( JsonSerializer.Serialize( (string)obj ) ); return; }
			if( t == typeof(bool) ){ sb.Append( (bool)obj ? "true" : "false" ); return; }
			if( t.IsEnum ){ sb.Append( System.Convert.ToInt64( obj ) ); return; }
			if( t == typeof(float) || t == typeof(double) ){ sb.Append( System.Convert.ToDouble( obj ).ToString( "R", System.Globalization.CultureInfo.InvariantCulture ) ); return; }
			if( t.IsPrimitive ){ sb.Append( System.Convert.ToString( obj, System.Globalization.CultureInfo.InvariantCulture ) ); return; }
			if( obj is Object ){ sb.Append( "{\"instanceID\":" ).Append( ((Object)obj).GetInstanceID() ).Append( '}' ); return; }
			if( obj is IList ){
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[ 0 ];
				sb.Append( '[' );
				bool firstItem = true;
				foreach( object item in (IList)obj ){
					if( !firstItem ) sb.Append( ',' );
					Write( sb, item, e );
					firstItem = false;
				}
				sb.Append( ']' );
				return;
			}
			sb.Append( '{' );
			bool first = true;
			foreach( FieldInfo f in Serialized( obj.GetType() ) ){
				if( !first ) sb.Append( ',' );
				sb.Append( '"' ).Append( f.Name ).Append( "\":" );
				Write( sb, f.GetValue( obj ), f.FieldType );
				first = false;
			}
			sb.Append( '}' );
		}
	}

	/// <summary>Instantiate's copy and the prefab loader.</summary>
	internal static class Prefabs
	{
		private static Dictionary<string, Type> _types;

		public static Type FindType( string name )
		{
			if( _types == null ) _types = new Dictionary<string, Type>();
			Type t;
			if( _types.TryGetValue( name, out t ) ) return t;
			foreach( Assembly a in AppDomain.CurrentDomain.GetAssemblies() ){
				try {
					t = a.GetTypes().FirstOrDefault( x => x.FullName == name ) ?? a.GetTypes().FirstOrDefault( x => x.Name == name && typeof(Component).IsAssignableFrom( x ) );
				} catch( ReflectionTypeLoadException ){ continue; }
				if( t != null ) break;
			}
			if( t == null ) throw new InvalidOperationException( "prefab names an unknown component type: " + name );
			_types[ name ] = t;
			return t;
		}

		/// <summary>Reads a prefab: an asset tree whose scripts do not run until it is instantiated.</summary>
		public static GameObject Load( string file )
		{
			JsonElement root = JsonDocument.Parse( File.ReadAllText( file ), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true } ).RootElement;
			List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
			GameObject go = Build( root, null, pending );
			Func<JsonElement, Type, object> reference = ( v, t ) => Resolve( go, v, t );
			foreach( var p in pending ){
				JsonElement fields;
				if( p.Value.TryGetProperty( "fields", out fields ) ) Fields.Fill( p.Key, fields, reference );
			}
			return go;
		}

		private static GameObject Build( JsonElement node, Transform parent, List<KeyValuePair<Component, JsonElement>> pending )
		{
			JsonElement v;
			GameObject go;
			if( node.TryGetProperty( "prefab", out v ) ){
				// An instance of another prefab, with its own references; name and place may be given.
				go = Load( Path.Combine( StandInSettings.ResourcesPath, v.GetString() + ".json" ) );
				if( node.TryGetProperty( "name", out v ) ) go.name = v.GetString();
				if( node.TryGetProperty( "active", out v ) ) go._activeSelf = v.GetBoolean();
				if( node.TryGetProperty( "position", out v ) ) go.transform.localPosition = (Vector3)Fields.Convert( v, typeof(Vector3), null, null );
				if( parent != null ) go.transform.SetParent( parent, false );
				return go;
			}
			go = new GameObject( node.TryGetProperty( "name", out v ) ? v.GetString() : "GameObject", true );
			if( node.TryGetProperty( "active", out v ) ) go._activeSelf = v.GetBoolean();
			if( node.TryGetProperty( "rect", out v ) && v.GetBoolean() ) go.UseRectTransform();
			if( node.TryGetProperty( "position", out v ) ) go.transform.localPosition = (Vector3)Fields.Convert( v, typeof(Vector3), null, null );
			if( node.TryGetProperty( "scale", out v ) ) go.transform.localScale = (Vector3)Fields.Convert( v, typeof(Vector3), null, null );
			if( parent != null ){
				go.transform.SetParent( parent, false );
			}
			if( node.TryGetProperty( "components", out v ) ){
				foreach( JsonElement c in v.EnumerateArray() ){
					Type t = FindType( c.GetProperty( "type" ).GetString() );
					Component comp = go.AddComponent( t );
					if( comp is Transform ) continue;
					Fields.FillDefaults( comp );
					JsonElement en;
					if( comp is Behaviour && c.TryGetProperty( "enabled", out en ) ) ((Behaviour)comp).enabled = en.GetBoolean();
					pending.Add( new KeyValuePair<Component, JsonElement>( comp, c ) );
				}
			}
			if( node.TryGetProperty( "children", out v ) ){
				foreach( JsonElement child in v.EnumerateArray() ) Build( child, go.transform, pending );
			}
			return go;
		}

		private static object Resolve( GameObject root, JsonElement v, Type t )
		{
			JsonElement p;
			if( v.TryGetProperty( "res", out p ) ) return Resources.Load( p.GetString(), t );
			string path = v.GetProperty( "ref" ).GetString();
			Transform target = path.Length == 0 ? root.transform : root.transform.Find( path );
			if( target == null ) throw new InvalidOperationException( "prefab " + root.name + " refers to a missing object: " + path );
			if( t == typeof(GameObject) || t == typeof(Object) ) return target.gameObject;
			if( t == typeof(Transform) ) return target;
			Component c = target.gameObject.GetComponent( t );
			if( c == null ) throw new InvalidOperationException( "prefab " + root.name + ": no " + t.Name + " on " + path );
			return c;
		}

		/// <summary>Copies the hierarchy and each component's serialized fields, then brings it to life.</summary>
		public static Object Clone( Object original, Transform parent )
		{
			if( original == null ) throw new ArgumentException( "The Object you want to instantiate is null." );
			GameObject src = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>( ReferenceEqualityComparer.Instance );
			GameObject copy = CopyTree( src, null, map );
			foreach( var pair in map.ToList() ){
				Component from = pair.Key as Component;
				if( from == null || from is Transform ) continue;
				CopyFields( from, (Component)pair.Value, map );
			}
			copy.name = src.name + "(Clone)";
			if( parent != null ){
				copy.transform.SetParent( parent, false );
			}
			StandInPlayer.Spawn( copy );
			return original is GameObject ? copy : (Object)map[ original ];
		}

		private static GameObject CopyTree( GameObject src, Transform parent, Dictionary<object, object> map )
		{
			GameObject go = new GameObject( src.name, true );
			go._activeSelf = src._activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			if( src.transform is RectTransform ){
				go.UseRectTransform();
				((RectTransform)go.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
			}
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if( parent != null ) go.transform.SetParent( parent, false );
			map[ src ] = go;
			map[ src.transform ] = go.transform;
			foreach( Component c in src._components ){
				if( c is Transform || c._destroyed ) continue;
				Component n = (Component)Activator.CreateInstance( c.GetType(), true );
				go.AttachComponent( n );
				map[ c ] = n;
			}
			foreach( Transform child in src.transform ) CopyTree( child.gameObject, go.transform, map );
			return go;
		}

		private static void CopyFields( Component from, Component to, Dictionary<object, object> map )
		{
			if( from is Behaviour ) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			// The engine's own components keep their state in plain fields: copy them all.
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			IEnumerable<FieldInfo> fields = engine ? AllFields( from.GetType() ) : Fields.Serialized( from.GetType() );
			foreach( FieldInfo f in fields ){
				object value = Remap( f.GetValue( from ), f.FieldType, map, !engine );
				if( value == null && !engine ) value = Fields.EmptyOf( f.FieldType );
				f.SetValue( to, value );
			}
		}

		private static IEnumerable<FieldInfo> AllFields( Type type )
		{
			for( Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != null; t = t.BaseType ){
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ){
					if( !f.IsInitOnly ) yield return f;
				}
			}
		}

		private static object Remap( object value, Type type, Dictionary<object, object> map, bool deep )
		{
			if( value == null ) return null;
			if( value is Object ){
				object mapped;
				return map.TryGetValue( value, out mapped ) ? mapped : value;
			}
			if( value is string || type.IsPrimitive || type.IsEnum || !deep ) return value;
			if( value is Array ){
				Array a = (Array)value;
				Array n = Array.CreateInstance( a.GetType().GetElementType(), a.Length );
				for( int i = 0; i < a.Length; i++ ) n.SetValue( Remap( a.GetValue( i ), a.GetType().GetElementType(), map, deep ), i );
				return n;
			}
			if( value is IList ){
				IList n = (IList)Activator.CreateInstance( value.GetType() );
				Type e = value.GetType().GetGenericArguments()[ 0 ];
				foreach( object item in (IList)value ) n.Add( Remap( item, e, map, deep ) );
				return n;
			}
			object copy = Activator.CreateInstance( value.GetType(), true );
			foreach( FieldInfo f in Fields.Serialized( value.GetType() ) ){
				f.SetValue( copy, Remap( f.GetValue( value ), f.FieldType, map, deep ) );
			}
			return copy;
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	/// <summary>Prefabs from 001_Taiko/Resources/&lt;path&gt;.json; missing art is a blank placeholder.</summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

		public static T Load<T>( string path ) where T : Object { return Load( path, typeof(T) ) as T; }
		public static Object Load( string path ){ return Load( path, typeof(Object) ); }
		public static Object Load( string path, Type type )
		{
			string key = type.Name + ":" + path;
			Object cached;
			if( _cache.TryGetValue( key, out cached ) && cached != null ) return cached;
			Object asset = Find( path, type );
			if( asset != null ) _cache[ key ] = asset;
			return asset;
		}

		private static Object Find( string path, Type type )
		{
			string file = Path.Combine( StandInSettings.ResourcesPath, path );
			bool prefabWanted = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom( type );
			if( prefabWanted && File.Exists( file + ".json" ) ){
				GameObject go = Prefabs.Load( file + ".json" );
				return typeof(Component).IsAssignableFrom( type ) ? go.GetComponent( type ) : go;
			}
			if( type == typeof(TextAsset) || type == typeof(Object) ){
				foreach( string ext in new[] { ".txt", ".json", ".bytes", ".csv" } ){
					if( File.Exists( file + ext ) ){
						return new TextAsset { name = Path.GetFileName( path ), text = File.ReadAllText( file + ext ), bytes = File.ReadAllBytes( file + ext ) };
					}
				}
			}
			// Unity's Resources.Load gives null for any path without an asset, but this stub does
			// so only when a prefab, GameObject or component was asked for; every other type gets
			// the blank below.
			if( prefabWanted ) return null;
			// Art that this build does not have: a blank placeholder named after its path.
			Object blank = (Object)Activator.CreateInstance( type, true );
			blank.name = path;
			if( blank is Sprite ) ((Sprite)blank).texture = new Texture2D { name = path };
			return blank;
		}

		public static ResourceRequest LoadAsync( string path ){ return LoadAsync( path, typeof(Object) ); }
		public static ResourceRequest LoadAsync<T>( string path ) where T : Object { return LoadAsync( path, typeof(T) ); }
		public static ResourceRequest LoadAsync( string path, Type type )
		{
			// Loads at once and returns already done, so a caller that waits on the request never
			// waits a frame, unlike Unity, which loads in the background.
			return new ResourceRequest { asset = Load( path, type ), isDone = true };
		}

		public static void UnloadAsset( Object asset )
		{
			// Only forgets the cache entries holding this asset, so the next Load of that path
			// builds a new object; nothing is freed, and a GameObject is accepted without
			// complaint, where Unity refuses one.
			foreach( string key in _cache.Where( p => p.Value == (object)asset ).Select( p => p.Key ).ToList() ) _cache.Remove( key );
		}
	}
}
