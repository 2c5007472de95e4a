// Stand-in for Unity's math types (UnityEngine): the vector, colour and geometry structs the game uses.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Vectors, rotations, colours, rectangles and the Mathf helpers are computed directly with
	/// System.Math. They share no state, and Quaternion builds every rotation from AngleAxis and
	/// its own multiplication.
	/// </summary>
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;
		public Vector2( float x, float y ){ this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2( 0f, 0f ); } }
		public static Vector2 one { get { return new Vector2( 1f, 1f ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y ); } }
		public static Vector2 operator +( Vector2 a, Vector2 b ){ return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ){ return new Vector2( a.x - b.x, a.y - b.y ); }
		public static Vector2 operator -( Vector2 a ){ return new Vector2( -a.x, -a.y ); }
		public static Vector2 operator *( Vector2 a, float d ){ return new Vector2( a.x * d, a.y * d ); }
		public static Vector2 operator *( float d, Vector2 a ){ return new Vector2( a.x * d, a.y * d ); }
		public static Vector2 operator /( Vector2 a, float d ){ return new Vector2( a.x / d, a.y / d ); }
		/// <summary>
		/// Unlike Unity's Vector2, which counts points within 1e-5 of each other as equal, this
		/// compares exactly, so values that differ only by float rounding are unequal here.
		/// Vector3's == below is approximate, so a Vector2 pair and the same pair as Vector3 can
		/// give different answers.
		/// </summary>
		public static bool operator ==( Vector2 a, Vector2 b ){ return a.x == b.x && a.y == b.y; }
		public static bool operator !=( Vector2 a, Vector2 b ){ return !(a == b); }
		public static implicit operator Vector3( Vector2 v ){ return new Vector3( v.x, v.y, 0f ); }
		public static implicit operator Vector2( Vector3 v ){ return new Vector2( v.x, v.y ); }
		public override bool Equals( object o ){ return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode(){ return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString(){ return string.Format( "({0:F1}, {1:F1})", x, y ); }
	}

	[Serializable]
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public Vector3( float x, float y, float z ){ this.x = x; this.y = y; this.z = z; }
		public Vector3( float x, float y ){ this.x = x; this.y = y; this.z = 0f; }
		public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f ); } }
		public static Vector3 one { get { return new Vector3( 1f, 1f, 1f ); } }
		public static Vector3 forward { get { return new Vector3( 0f, 0f, 1f ); } }
		public static Vector3 up { get { return new Vector3( 0f, 1f, 0f ); } }
		public static Vector3 right { get { return new Vector3( 1f, 0f, 0f ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance( Vector3 a, Vector3 b ){ return (a - b).magnitude; }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ){ t = Mathf.Clamp01( t ); return a + (b - a) * t; }
		public static Vector3 Scale( Vector3 a, Vector3 b ){ return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public static Vector3 operator +( Vector3 a, Vector3 b ){ return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ){ return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ){ return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ){ return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ){ return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator /( Vector3 a, float d ){ return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 a, Vector3 b ){ return (a - b).magnitude < 1e-5f; }
		public static bool operator !=( Vector3 a, Vector3 b ){ return !(a == b); }
		public override bool Equals( object o ){ return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode(){ return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString(){ return string.Format( "({0:F1}, {1:F1}, {2:F1})", x, y, z ); }
	}

	[Serializable]
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;
		public Quaternion( float x, float y, float z, float w ){ this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion( 0f, 0f, 0f, 1f ); } }

		public static Quaternion AngleAxis( float angle, Vector3 axis )
		{
			Vector3 n = axis.normalized;
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin( half );
			return new Quaternion( n.x * s, n.y * s, n.z * s, (float)Math.Cos( half ) );
		}

		/// <summary>Unity's order: z, then x, then y.</summary>
		public static Quaternion Euler( float x, float y, float z )
		{
			return AngleAxis( y, Vector3.up ) * AngleAxis( x, Vector3.right ) * AngleAxis( z, Vector3.forward );
		}
		public static Quaternion Euler( Vector3 e ){ return Euler( e.x, e.y, e.z ); }

		public Vector3 eulerAngles
		{
			get
			{
				// Inverse of Euler (ZXY order), in degrees from 0 to 360.
				float sx = 2f * (w * x - y * z);
				float ex = (float)Math.Asin( Math.Max( -1f, Math.Min( 1f, sx ) ) );
				float ey = (float)Math.Atan2( 2f * (w * y + x * z), 1f - 2f * (x * x + y * y) );
				float ez = (float)Math.Atan2( 2f * (w * z + x * y), 1f - 2f * (x * x + z * z) );
				return new Vector3( Wrap( ex * Mathf.Rad2Deg ), Wrap( ey * Mathf.Rad2Deg ), Wrap( ez * Mathf.Rad2Deg ) );
			}
			set { this = Euler( value ); }
		}
		private static float Wrap( float a ){ a %= 360f; return a < 0f ? a + 360f : a; }

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Quaternion p = new Quaternion( v.x, v.y, v.z, 0f );
			Quaternion r = q * p * new Quaternion( -q.x, -q.y, -q.z, q.w );
			return new Vector3( r.x, r.y, r.z );
		}
	}

	[Serializable]
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;
		public Color( float r, float g, float b, float a ){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color( float r, float g, float b ){ this.r = r; this.g = g; this.b = b; this.a = 1f; }
		public static Color white { get { return new Color( 1f, 1f, 1f, 1f ); } }
		public static Color black { get { return new Color( 0f, 0f, 0f, 1f ); } }
		public static Color gray { get { return new Color( 0.5f, 0.5f, 0.5f, 1f ); } }
		public static Color clear { get { return new Color( 0f, 0f, 0f, 0f ); } }
		public static Color operator *( Color x, Color y ){ return new Color( x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a ); }
		public static Color operator *( Color x, float d ){ return new Color( x.r * d, x.g * d, x.b * d, x.a * d ); }
		/// <summary>
		/// Unlike Unity, which compares colours approximately as a Vector4, this compares each
		/// channel exactly, so colours that differ only by float rounding are unequal here.
		/// </summary>
		public static bool operator ==( Color x, Color y ){ return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=( Color x, Color y ){ return !(x == y); }
		public override bool Equals( object o ){ return o is Color && this == (Color)o; }
		public override int GetHashCode(){ return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString(){ return string.Format( "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a ); }
	}

	[Serializable]
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;
		public Rect( float x, float y, float width, float height ){ this.x = x; this.y = y; this.width = width; this.height = height; }
		/// <summary>
		/// These edges are read-only here. In Unity, xMin, yMin, xMax and yMax can also be set,
		/// which moves that edge and changes width or height to match.
		/// </summary>
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;
		public Bounds( Vector3 center, Vector3 size ){ this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray( Vector3 origin, Vector3 direction ){ this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint( float distance ){ return origin + direction * distance; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		/// <summary>
		/// The lower bound here is 1e-6, while Unity's is eight times float.Epsilon, so the two
		/// differ near zero. For a = 0 and b = 5e-7, the difference 5e-7 is below 1e-6 and this
		/// returns true, where Unity returns false.
		/// </summary>
		public static bool Approximately( float a, float b ){ return Math.Abs( a - b ) < Math.Max( 1e-6f * Math.Max( Math.Abs( a ), Math.Abs( b ) ), 1e-6f ); }
		public static float Clamp( float v, float min, float max ){ return v < min ? min : (v > max ? max : v); }
		public static int Clamp( int v, int min, int max ){ return v < min ? min : (v > max ? max : v); }
		public static float Clamp01( float v ){ return Clamp( v, 0f, 1f ); }
		public static float Lerp( float a, float b, float t ){ return a + (b - a) * Clamp01( t ); }
		public static float Abs( float v ){ return Math.Abs( v ); }
		public static int Abs( int v ){ return Math.Abs( v ); }
		public static float Min( float a, float b ){ return Math.Min( a, b ); }
		public static int Min( int a, int b ){ return Math.Min( a, b ); }
		public static float Max( float a, float b ){ return Math.Max( a, b ); }
		public static int Max( int a, int b ){ return Math.Max( a, b ); }
		public static float Sin( float f ){ return (float)Math.Sin( f ); }
		public static float Cos( float f ){ return (float)Math.Cos( f ); }
		public static float Pow( float f, float p ){ return (float)Math.Pow( f, p ); }
		public static float Floor( float f ){ return (float)Math.Floor( f ); }
		public static float Round( float f ){ return (float)Math.Round( f ); }
		public static int FloorToInt( float f ){ return (int)Math.Floor( f ); }
		public static int CeilToInt( float f ){ return (int)Math.Ceiling( f ); }
	}
}
