// Plain stand-in for the Unity engine's value types, with only what the game calls.
using System;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }

		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : new Vector3 (); } }

		public static float Magnitude (Vector3 vector) {
			return vector.magnitude;
		}

		public static float Dot (Vector3 lhs, Vector3 rhs) {
			return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		public override string ToString () {
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}

	}

	// A rotation held as its angles in degrees: x turns the view down, y turns it right.
	public struct Quaternion {

		public Vector3 eulerAngles;

	}

	public struct Color {

		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green { get { return new Color (0, 1, 0, 1); } }

	}

	public struct Rect {

		/// <summary>
		/// This Rect keeps none of its values, unlike Unity's Rect, which stores x, y, width and
		/// height.
		/// </summary>
		public Rect (float x, float y, float width, float height) {
		}

	}

	public struct RaycastHit {

		public Collider collider;

	}

	public enum KeyCode { Escape }

}
