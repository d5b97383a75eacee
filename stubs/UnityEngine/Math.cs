// Stand-in for the Unity engine (not Unity itself): vectors, rotations, colours, noise and chance.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3(0, 1, 0);
		/// <summary>
		/// Any index but 0 or 1 gives z, and nothing can be set, unlike Unity, whose indexer also
		/// writes and throws on an index outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString () => ToString("F2");
		public string ToString (string format) => "(" + string.Join(", ", new[] { x, y, z }.Select(v => v.ToString(format, CultureInfo.InvariantCulture))) + ")";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse (Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		// Degrees about z, then x, then y, as Unity turns them.
		public static Quaternion Euler (float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);

		static Quaternion Turn (float ax, float ay, float az, float degrees) {
			float s = MathF.Sin(degrees * MathF.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }

		public static Color cyan => new Color(0, 1, 1);
		public override string ToString () => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public static class Mathf {
		static readonly int[] hash = Enumerable.Range(0, 256).ToArray();
		static Mathf () { new System.Random(0).Shuffle(hash); }

		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;

		// 2-D gradient noise: a gradient at each whole-number point, blended smoothly between them.
		public static float PerlinNoise (float x, float y) {
			int xi = (int)MathF.Floor(x), yi = (int)MathF.Floor(y);
			float fx = x - xi, fy = y - yi, u = Fade(fx);
			float below = Lerp(Slope(xi, yi, fx, fy), Slope(xi + 1, yi, fx - 1, fy), u);
			float above = Lerp(Slope(xi, yi + 1, fx, fy - 1), Slope(xi + 1, yi + 1, fx - 1, fy - 1), u);
			// The result is clamped to 0..1, unlike Unity, whose PerlinNoise may fall slightly
			// outside that range.
			return Clamp((Lerp(below, above, Fade(fy)) * MathF.Sqrt(2) + 1) / 2, 0, 1);
		}

		static float Fade (float t) => t * t * t * (t * (t * 6 - 15) + 10);
		static float Lerp (float a, float b, float t) => a + (b - a) * t;

		static float Slope (int xi, int yi, float dx, float dy) {
			float angle = hash[(hash[xi & 255] + yi) & 255] * MathF.PI / 128;
			return MathF.Cos(angle) * dx + MathF.Sin(angle) * dy;
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static void InitState (int seed) => random = new System.Random(seed);
		/// <summary>
		/// NextDouble stays below 1, so max itself never comes back, unlike Unity's float Range,
		/// which includes max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range (int min, int max) => random.Next(min, max);

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.magnitude > 1);
				return v;
			}
		}

		// A uniform turn: a random point on the unit sphere in four dimensions.
		public static Quaternion rotation {
			get {
				float u = Range(0f, 1f), a = Range(0f, 2 * MathF.PI), b = Range(0f, 2 * MathF.PI);
				float p = MathF.Sqrt(1 - u), q = MathF.Sqrt(u);
				return new Quaternion(p * MathF.Sin(a), p * MathF.Cos(a), q * MathF.Sin(b), q * MathF.Cos(b));
			}
		}
	}
}
