// Stand-in for Unity's math types (the Unity player is not rebuilt): Vector2, Vector3, Quaternion (Unity's Z-X-Y
// Euler order), Color, Color32, Rect, Mathf and Random, with the members the scripts and the other stand-ins call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		// Equal when closer than 1e-5, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		// Degrees; rotates about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			float h = Mathf.Deg2Rad / 2f;
			return new Quaternion(0f, MathF.Sin(y * h), 0f, MathF.Cos(y * h)) * new Quaternion(MathF.Sin(x * h), 0f, 0f, MathF.Cos(x * h)) * new Quaternion(0f, 0f, MathF.Sin(z * h), MathF.Cos(z * h));
		}

		public Vector3 eulerAngles
		{
			get
			{
				static float deg(double r) => (float)((r * Mathf.Rad2Deg % 360 + 360) % 360);
				double sx = -2 * (y * z - w * x);
				return new Vector3(deg(Math.Asin(Math.Clamp(sx, -1, 1))), deg(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), deg(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

		static float Angle(Quaternion a, Quaternion b) => MathF.Acos(Math.Min(Math.Abs(Dot(a, b)), 1f)) * 2f * Mathf.Rad2Deg;

		// Normalised linear interpolation along the shorter arc, t clamped to [0, 1].
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float s = Dot(a, b) < 0f ? -t : t;
			var q = new Quaternion(a.x * (1f - t) + b.x * s, a.y * (1f - t) + b.y * s, a.z * (1f - t) + b.z * s, a.w * (1f - t) + b.w * s);
			float n = MathF.Sqrt(Dot(q, q));
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			float d = Dot(a, b), s = d < 0f ? -1f : 1f, th = MathF.Acos(Math.Min(d * s, 1f)), sin = MathF.Sin(th);
			if (sin < 1e-5f)
				return Lerp(a, b, t);
			float wa = MathF.Sin((1f - t) * th) / sin, wb = MathF.Sin(t * th) / sin * s;
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			return angle <= maxDegreesDelta ? to : Slerp(from, to, maxDegreesDelta / angle);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white => new Color(1f, 1f, 1f, 1f);

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
		static byte B(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color32 Lerp(Color32 a, Color32 b, float t)
		{
			t = Mathf.Clamp01(t);
			static byte L(byte p, byte q, float t) => (byte)(p + (q - p) * t);
			return new Color32(L(a.r, b.r, t), L(a.g, b.g, t), L(a.b, b.b, t), L(a.a, b.a, t));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
		public static float Clamp01(float f) => f < 0f ? 0f : f > 1f ? 1f : f;
	}

	/// <summary>
	/// Draws from the process-wide System.Random.Shared, so there is no seed to set, unlike Unity's
	/// Random, whose sequence Random.InitState fixes.
	/// </summary>
	public static class Random
	{
		// A value between min and max (either order).
		public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
	}
}
