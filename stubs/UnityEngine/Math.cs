// Stand-in for the Unity engine, written for this project from what its scripts call: not the engine.
// Vectors, rotations, colours and the math helpers.
using System;
using System.Globalization;

#pragma warning disable 660, 661
namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt (sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01 (t);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		static float Dot (Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// <summary>
		/// Degrees; z is applied first, then x, then y.
		/// </summary>
		public static Quaternion Euler (Vector3 euler) {
			return Axis (0f, 1f, 0f, euler.y) * Axis (1f, 0f, 0f, euler.x) * Axis (0f, 0f, 1f, euler.z);
		}

		static Quaternion Axis (float x, float y, float z, float degrees) {
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (x * s, y * s, z * s, (float)Math.Cos (half));
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01 (t);
			float sign = Dot (a, b) < 0f ? -1f : 1f;
			Quaternion q = new Quaternion (a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float m = Mathf.Sqrt (Dot (q, q));
			return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static float Angle (Quaternion a, Quaternion b) {
			float d = Math.Min (Math.Abs (Dot (a, b)), 1f);
			return d > 0.999999f ? 0f : (float)(Math.Acos (d) * 360.0 / Math.PI);
		}

		/// <summary>
		/// Turns forward (0, 0, 1) to the given direction, keeping up as near to upwards as it can.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			// A zero direction returns identity here with nothing logged, whereas Unity also
			// returns identity but logs a message.
			if (f == Vector3.zero) {
				return identity;
			}
			Vector3 r = Vector3.Cross (upwards, f).normalized;
			if (r == Vector3.zero) {
				r = Vector3.right;
			}
			Vector3 u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0f) {
				float s = 0.5f / Mathf.Sqrt (trace + 1f);
				return new Quaternion ((u.z - f.y) * s, (f.x - r.z) * s, (r.y - u.x) * s, 0.25f / s);
			} else if (r.x > u.y && r.x > f.z) {
				float s = 2f * Mathf.Sqrt (1f + r.x - u.y - f.z);
				return new Quaternion (0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			} else if (u.y > f.z) {
				float s = 2f * Mathf.Sqrt (1f + u.y - r.x - f.z);
				return new Quaternion ((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			} else {
				float s = 2f * Mathf.Sqrt (1f + f.z - r.x - u.y);
				return new Quaternion ((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
			}
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1f, 0f, 0f); } }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Clamp01 (float value) { return Math.Clamp (value, 0f, 1f); }

		public static float Repeat (float t, float length) {
			return Math.Clamp (t - (float)Math.Floor (t / length) * length, 0f, length);
		}
	}

	public static class Random {
		static System.Random generator = new System.Random ();

		public static float Range (float min, float max) {
			// NextDouble stays below 1, so max itself is never returned, unlike Unity's float
			// Range, which can return max.
			return min + (float)generator.NextDouble () * (max - min);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				} while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
