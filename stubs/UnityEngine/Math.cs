// Stand-in for Unity's Vector3, Vector2, Color, Mathf and Random: only the members the game's scripts
// call.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		
		public float magnitude { get { return (float) Math.Sqrt(x * x + y * y + z * z); } }
		
		public void Normalize() {
			// A zero vector gives NaN components here; Unity's Normalize sets a tiny vector to
			// zero.
			this = this / magnitude;
		}
		
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}
	
	public struct Vector2 {
		public float x, y;
		
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}
	
	public struct Color {
		public float r, g, b, a;
		
		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public static class Mathf {
		public static int FloorToInt(float f) {
			return (int) Math.Floor(f);
		}
	}
	
	public static class Random {
		static readonly System.Random random = new System.Random();
		
		/// <summary>
		/// From min up to but not including max.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}
}
