// A plain stand-in for the engine's maths types, not the engine: only what the game's scripts,
// the example host and the tests use.
using System;

namespace UnityEngine {
	public record struct Vector2(float x, float y);

	/// <summary>
	/// As a record struct, == here compares the floats exactly, unlike Unity's Vector3 ==, which
	/// counts very close vectors as equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 forward => new(0, 0, 1);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, whereas Unity throws for an index outside 0 to
		/// 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion identity => new(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}
		static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		// Turns about y to the direction's heading, then about x to its pitch; zero gives identity.
		public static Quaternion LookRotation(Vector3 f) {
			float yaw = MathF.Atan2(f.x, f.z) / 2, pitch = MathF.Atan2(-f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)) / 2;
			return new Quaternion(0, MathF.Sin(yaw), 0, MathF.Cos(yaw)) * new Quaternion(MathF.Sin(pitch), 0, 0, MathF.Cos(pitch));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (d < 0) {
				d = -d;
				b = new(-b.x, -b.y, -b.z, -b.w);
			}
			float angle = MathF.Acos(Math.Min(d, 1)), s = MathF.Sin(angle);
			float u = s < 1e-5f ? 1 - t : MathF.Sin((1 - t) * angle) / s, v = s < 1e-5f ? t : MathF.Sin(t * angle) / s;
			return new(u * a.x + v * b.x, u * a.y + v * b.y, u * a.z + v * b.z, u * a.w + v * b.w);
		}
	}

	public record struct Rect(float x, float y, float width, float height) {
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
	}

	public record struct Ray(Vector3 origin, Vector3 direction);

	public record struct LayerMask(int value) {
		public static implicit operator LayerMask(int value) => new(value);
	}
}
