// Stand-in for the Unity engine (not Unity): the plain value types, attributes and time that the game's scripts use.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 one {
			get { return new Vector2(1f, 1f); }
		}

		public static Vector2 Scale (Vector2 a, Vector2 b) {
			return new Vector2(a.x * b.x, a.y * b.y);
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator * (float d, Vector2 a) {
			return new Vector2(d * a.x, d * a.y);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y) : this(x, y, 0f) {
		}

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0f, 0f, 0f); }
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }
	}

	public struct Rect {
		public float xMin;
		public float yMin;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			xMin = x;
			yMin = y;
			this.width = width;
			this.height = height;
		}

		public float xMax { get { return xMin + width; } }
		public float yMax { get { return yMin + height; } }
	}

	public static class Mathf {
		public static float Min (float a, float b) {
			return a < b ? a : b;
		}
	}

	public static class Time {
		/// <summary>
		/// Stays 0 until code in this assembly sets it; Unity updates it every frame.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode {
		None,
		Escape
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class DefaultExecutionOrder : Attribute {
		public int order;

		public DefaultExecutionOrder (int order) {
			this.order = order;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The required type is dropped, so nothing adds it, whereas Unity adds the required
		/// component when one bearing this attribute is added.
		/// </summary>
		public RequireComponent (Type requiredComponent) {
		}
	}
}
