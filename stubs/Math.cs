// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Mathf, Random, Rect,
// Color), written for this project from the scripts' calls; not the engine's code.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2( 0, 1 ); } }
		public static Vector2 right { get { return new Vector2( 1, 0 ); } }

		public static Vector2 operator *( Vector2 a, float d ) { return new Vector2( a.x * d, a.y * d ); }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0 ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3( float x, float y ) : this( x, y, 0 ) { }

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }
		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt( sqrMagnitude ); } }

		/// <summary>
		/// The zero vector (or one too short to have a direction) normalizes to zero.
		/// </summary>
		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				return length > 1e-5f ? this / length : zero;
			}
		}

		public void Set( float newX, float newY, float newZ )
		{
			x = newX;
			y = newY;
			z = newZ;
		}

		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross( Vector3 a, Vector3 b )
		{
			return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x );
		}

		/// <summary>
		/// The angle in degrees between the two directions.
		/// </summary>
		public static float Angle( Vector3 from, Vector3 to )
		{
			float cos = Mathf.Clamp( Dot( from.normalized, to.normalized ), -1, 1 );
			return (float)( Math.Acos( cos ) * 180 / Math.PI );
		}

		/// <summary>
		/// Turns the direction of a toward b by the fraction t of the angle between them, and
		/// interpolates the length; opposite vectors turn about an axis at right angles to a.
		/// </summary>
		public static Vector3 Slerp( Vector3 a, Vector3 b, float t )
		{
			Vector3 from = a.normalized;
			Vector3 to = b.normalized;
			float cos = Mathf.Clamp( Dot( from, to ), -1, 1 );
			Vector3 across = ( to - from * cos ).normalized;
			if( across == zero )
			{
				across = Cross( from, Math.Abs( from.y ) < 0.99f ? up : right ).normalized;
			}
			// t is not clamped here, unlike Unity's Vector3.Slerp, which clamps it to 0..1; a t
			// above 1 turns past b.
			double angle = Math.Acos( cos ) * t;
			Vector3 direction = from * (float)Math.Cos( angle ) + across * (float)Math.Sin( angle );
			return direction * ( a.magnitude + ( b.magnitude - a.magnitude ) * t );
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return ( a - b ).sqrMagnitude < 1e-10f; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }

		public override bool Equals( object other ) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public override string ToString()
		{
			return string.Format( CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z );
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion( float x, float y, float z, float w )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Vector3 axis = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( axis, v ) * 2;
			return v + t * q.w + Vector3.Cross( axis, t );
		}

		/// <summary>
		/// The shortest rotation that turns the direction from onto the direction to.
		/// </summary>
		public static Quaternion FromToRotation( Vector3 from, Vector3 to )
		{
			Vector3 a = from.normalized;
			Vector3 b = to.normalized;
			float cos = Vector3.Dot( a, b );
			if( cos < -0.99999f )
			{
				Vector3 half = Vector3.Cross( a, Math.Abs( a.x ) < 0.99f ? Vector3.right : Vector3.up ).normalized;
				return new Quaternion( half.x, half.y, half.z, 0 );
			}
			Vector3 axis = Vector3.Cross( a, b );
			return Normalize( new Quaternion( axis.x, axis.y, axis.z, 1 + cos ) );
		}

		/// <summary>
		/// Sets this rotation to the one whose forward is view and whose up is as near upwards as it
		/// can be.
		/// </summary>
		public void SetLookRotation( Vector3 view, Vector3 upwards )
		{
			Vector3 f = view.normalized;
			Vector3 r = Vector3.Cross( upwards, f ).normalized;
			if( r == Vector3.zero )
			{
				this = FromToRotation( Vector3.forward, f );
				return;
			}
			Vector3 u = Vector3.Cross( f, r );
			float trace = r.x + u.y + f.z;
			float s;
			if( trace > 0 )
			{
				s = (float)Math.Sqrt( trace + 1 ) * 2;
				this = new Quaternion( ( u.z - f.y ) / s, ( f.x - r.z ) / s, ( r.y - u.x ) / s, s / 4 );
			}
			else if( r.x > u.y && r.x > f.z )
			{
				s = (float)Math.Sqrt( 1 + r.x - u.y - f.z ) * 2;
				this = new Quaternion( s / 4, ( u.x + r.y ) / s, ( f.x + r.z ) / s, ( u.z - f.y ) / s );
			}
			else if( u.y > f.z )
			{
				s = (float)Math.Sqrt( 1 + u.y - r.x - f.z ) * 2;
				this = new Quaternion( ( u.x + r.y ) / s, s / 4, ( f.y + u.z ) / s, ( f.x - r.z ) / s );
			}
			else
			{
				s = (float)Math.Sqrt( 1 + f.z - r.x - u.y ) * 2;
				this = new Quaternion( ( f.x + r.z ) / s, ( f.y + u.z ) / s, s / 4, ( r.y - u.x ) / s );
			}
		}

		static Quaternion Normalize( Quaternion q )
		{
			float length = (float)Math.Sqrt( q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w );
			return new Quaternion( q.x / length, q.y / length, q.z / length, q.w / length );
		}
	}

	public static class Mathf
	{
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static float Sqrt( float f ) { return (float)Math.Sqrt( f ); }
		public static float Max( float a, float b ) { return Math.Max( a, b ); }

		/// <summary>
		/// 1 for zero and above, -1 below.
		/// </summary>
		public static float Sign( float f ) { return f >= 0 ? 1 : -1; }

		public static float Clamp( float value, float min, float max ) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01( float value ) { return Clamp( value, 0, 1 ); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// Restarts the sequence, so the same seed gives the same values.
		/// </summary>
		public static int seed { set { generator = new System.Random( value ); } }

		/// <summary>
		/// Never 1 in this stub, since NextDouble stays below 1, unlike Unity, whose Random.value
		/// can be 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }

		/// <summary>
		/// So max is never returned here, unlike Unity's float Range, which includes it.
		/// </summary>
		public static float Range( float min, float max ) { return min + ( max - min ) * value; }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect( float x, float y, float width, float height )
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains( Vector2 point )
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString()
		{
			// Prints plain numbers such as (10, 20, 100, 30), unlike Unity, which labels them x:,
			// y:, width:, height: with two decimals.
			return string.Format( CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, width, height );
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color( float r, float g, float b, float a )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color( 1, 0, 0, 1 ); } }
		public static Color green { get { return new Color( 0, 1, 0, 1 ); } }
		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }

		public override string ToString()
		{
			// Numbers print unformatted here; Unity prints three decimals, as RGBA(1.000, 0.000,
			// 0.000, 1.000).
			return string.Format( CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a );
		}
	}
}
