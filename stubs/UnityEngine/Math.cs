// Stand-in for the Unity engine (UnityEngine): vectors, rotations, colours, rects and the math helpers the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		/// <summary>
		/// Three decimals in the invariant culture, more than Unity's default vector text; the
		/// tests compare positions through this text.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			double h = angle * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		// Unity's order: around z, then x, then y
		public static Quaternion Euler(Vector3 e)
		{
			return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
		}
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		internal Quaternion Normalized()
		{
			float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return m < 1e-6f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		// Euler angles (degrees) of the rotation that turns the axes to forward f, right r and up u
		static Vector3 Angles(Vector3 f, Vector3 r, Vector3 u)
		{
			return new Vector3((float)Math.Asin(Mathf.Clamp(-f.y, -1, 1)), (float)Math.Atan2(f.x, f.z), (float)Math.Atan2(r.y, u.y)) * Mathf.Rad2Deg;
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 e = Angles(this * Vector3.forward, this * Vector3.right, this * Vector3.up);
				return new Vector3(Mathf.Repeat(e.x, 360), Mathf.Repeat(e.y, 360), Mathf.Repeat(e.z, 360));
			}
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross(up, f).normalized;
			return Euler(Angles(f, r, Vector3.Cross(f, r)));
		}

		public void SetLookRotation(Vector3 view, Vector3 up) { this = LookRotation(view, up); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }

		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < xMax && p.y >= y && p.y < yMax; }
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// In this stub the sixteen values live in an array made on the first write, so copies
		/// taken after that share it; Unity's Matrix4x4 holds its values as fields, so each copy is
		/// separate.
		/// </summary>
		float[] _m;
		public float this[int row, int column]
		{
			get { return _m == null ? 0 : _m[row * 4 + column]; }
			set { if (_m == null) _m = new float[16]; _m[row * 4 + column] = value; }
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float f, float min, float max) { return f < min ? min : f > max ? max : f; }
		public static float Repeat(float t, float length)
		{
			float r = t - (float)Math.Floor(t / length) * length;
			// Here a result within 1e-4 below length comes back as 0, so 359.99995 gives 0;
			// Unity's Repeat only clamps the result to 0..length.
			return r >= length - 1e-4f ? 0 : r;
		}
		// the shortest signed turn from a to b, in degrees
		public static float DeltaAngle(float a, float b)
		{
			float d = Repeat(b - a, 360);
			return d > 180 ? d - 360 : d;
		}
	}

	public static class Random
	{
		/// <summary>
		/// This stub starts every run from seed 0, so the draws repeat from run to run until seed
		/// is set; Unity starts from a seed that differs between runs.
		/// </summary>
		static System.Random _random = new System.Random(0);
		public static int seed { set { _random = new System.Random(value); } }
		// int: max excluded, and min when the range is empty
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
		// float: both ends included
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
	}
}
