// Stand-in for the Unity engine's value types and maths (UnityEngine, 4.x API): only the members
// that the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	/// <summary>Held as Euler angles in degrees, each in [0, 360).</summary>
	public struct Quaternion
	{
		/// <summary>
		/// Unity computes eulerAngles from stored x, y, z, w; this stub keeps only the wrapped
		/// angles as a field.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(wrap(x), wrap(y), wrap(z)) };
		}

		static float wrap(float angle) { return (angle % 360 + 360) % 360; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// Reseeds System.Random, so a seed repeats this stub's sequence, not Unity's.
		/// </summary>
		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>max left out.</summary>
		public static int Range(int min, int max) { return generator.Next(min, max); }

		/// <summary>max included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * (float)(generator.Next() / (double)(int.MaxValue - 1)); }
	}
}
