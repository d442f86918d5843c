// A plain stand-in for the Unity engine, not the engine: the value types and maths the game's scripts
// call. A rotation is about the vertical axis only.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity returns the zero vector for a
		/// very short vector.
		/// </summary>
		public Vector3 normalized => this / magnitude;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator * (float f, Vector3 a) => a * f;
		public static Vector3 operator / (Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
		// Turns v by deg degrees about the vertical axis, clockwise seen from above.
		internal static Vector3 Turn (float deg, Vector3 v) {
			double a = deg * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
			return new Vector3((float)(v.x * c + v.z * s), v.y, (float)(v.z * c - v.x * s));
		}
	}

	public struct Quaternion {
		internal float y;
		public static Quaternion identity => new Quaternion();
		/// <summary>
		/// Only the y angle is kept here, whereas Unity's Euler also applies x and z.
		/// </summary>
		public static Quaternion Euler (Vector3 e) => new Quaternion { y = e.y };
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color clear => new Color(0, 0, 0, 0);
		public static Color Lerp (Color x, Color y, float t) {
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask m) => m.value;
		public static implicit operator LayerMask (int v) => new LayerMask { value = v };
	}

	public static class Mathf {
		public static int Clamp (int v, int min, int max) => Math.Max(min, Math.Min(max, v));
		public static float Clamp (float v, float min, float max) => Math.Max(min, Math.Min(max, v));
		public static float Clamp01 (float v) => Clamp(v, 0f, 1f);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Abs (float v) => Math.Abs(v);
		public static float Sign (float v) => v >= 0 ? 1 : -1;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }
		// The int form leaves out max, the float form may give it.
		public static int Range (int min, int max) => min < max ? random.Next(min, max) : min;
		public static float Range (float min, float max) => min + (float)(random.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (max - min);
	}
}
