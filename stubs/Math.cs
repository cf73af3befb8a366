// Stand-in for the Unity engine's math and time types, in 2D.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public Vector2 normalized { get { return ((Vector3)this).normalized; } }
		public static Vector2 operator - (Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override string ToString () { return string.Format("({0:0.##}, {1:0.##})", x, y); }
	}

	// Rotation about the z axis only, kept in degrees.
	public struct Quaternion {
		public float z;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler (Vector3 v) { return new Quaternion { z = v.z }; }
		public static Quaternion AngleAxis (float angle, Vector3 axis) { return new Quaternion { z = angle * axis.z }; }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion { z = a.z + b.z }; }
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			double r = q.z * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Clamp (float v, float min, float max) { return Math.Clamp(v, min, max); }
		public static int Clamp (int v, int min, int max) { return Math.Clamp(v, min, max); }
		public static int Max (int a, int b) { return Math.Max(a, b); }
	}

	public static class Random {
		public static System.Random source = new System.Random();
		public static int Range (int min, int max) { return source.Next(min, max); }
		public static float Range (float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public struct Color {
		public float r, g, b;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	}

	// Frames are 1/60 s long, scaled by timeScale; time is game time.
	public static class Time {
		public static float timeScale = 1;
		public static float time;
		public static float deltaTime { get { return timeScale / 60f; } }
	}
}
