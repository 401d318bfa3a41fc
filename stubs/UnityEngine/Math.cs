// Stand-in for UnityEngine's value types and helpers: Vector3, Quaternion, Color, Rect, Mathf,
// Random and Debug (which prints a line).
using System;

namespace UnityEngine
{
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

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }

		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }

		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }

		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }

		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// This stub's Quaternion holds no fields, so identity is an empty value, unlike Unity,
		/// whose identity is the rotation (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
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

		public Color( float r, float g, float b ) : this( r, g, b, 1 )
		{
		}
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
	}

	public static class Mathf
	{
		public static float Clamp01( float value ) { return value < 0 ? 0 : value > 1 ? 1 : value; }

		public static int FloorToInt( float f ) { return (int)Math.Floor( f ); }

		public static int CeilToInt( float f ) { return (int)Math.Ceiling( f ); }

		public static float Ceil( float f ) { return (float)Math.Ceiling( f ); }

		public static float Abs( float f ) { return Math.Abs( f ); }

		public static float Sin( float f ) { return (float)Math.Sin( f ); }

		public static float Cos( float f ) { return (float)Math.Cos( f ); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		// Like Unity's int overload: max is excluded, and min comes back when max is not above it.
		public static int Range( int min, int max )
		{
			return max <= min ? min : generator.Next( min, max );
		}
	}

	public static class Debug
	{
		public static void Log( object message )
		{
			// Writes the message to standard output, unlike Unity, which sends it to its log and
			// editor console.
			Console.WriteLine( message );
		}
	}
}
