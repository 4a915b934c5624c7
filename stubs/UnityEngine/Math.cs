// A plain stand-in for the engine, which can't be had here: vectors, rotations and small values.
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 back { get { return new Vector3 (0, 0, -1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Compares exactly, unlike Unity, whose == also counts two vectors that differ by a tiny
		/// amount as equal.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) {
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator != (Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode () {
			return (x, y, z).GetHashCode ();
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>A rotation, turned through System.Numerics with the engine's Euler order: z, then x, then y.</summary>
	public struct Quaternion {
		Numerics.Quaternion q;

		Quaternion (Numerics.Quaternion q) {
			this.q = q;
		}

		public static Quaternion Euler (float x, float y, float z) {
			const float rad = (float)(System.Math.PI / 180);
			return new Quaternion (Numerics.Quaternion.CreateFromYawPitchRoll (y * rad, x * rad, z * rad));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion (Numerics.Quaternion.Slerp (a.q, b.q, Mathf.Clamp01 (t)));
		}

		/// <summary>The angles about x, y and z in degrees from 0 to 360, read back in the Euler order.</summary>
		public Vector3 eulerAngles {
			get {
				float x = (float)System.Math.Asin (System.Math.Clamp (-2 * (q.Y * q.Z - q.W * q.X), -1, 1));
				float y = (float)System.Math.Atan2 (2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = (float)System.Math.Atan2 (2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3 (Degrees (x), Degrees (y), Degrees (z));
			}
		}

		static float Degrees (float radians) {
			float degrees = (float)(radians * 180 / System.Math.PI);
			return degrees < 0 ? degrees + 360 : degrees;
		}

		internal Vector3 Rotate (Vector3 v) {
			Numerics.Vector3 turned = Numerics.Vector3.Transform (new Numerics.Vector3 (v.x, v.y, v.z), q);
			return new Vector3 (turned.X, turned.Y, turned.Z);
		}
	}

	public static class Mathf {
		public static float Clamp01 (float value) {
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		/// <summary>
		/// Never returns max in this stub, unlike Unity, whose float Range includes max.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
