// Stand-in for the Unity engine: vectors, rotations, colours and the maths helpers the scripts use.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized {
		get {
			float m = magnitude;
			return m > 1e-5f ? this / m : zero;
		}
	}

	/// <summary>
	/// Any index other than 0 or 1 reads and writes z here, while Unity throws
	/// IndexOutOfRangeException for an index outside 0 to 2.
	/// </summary>
	public float this[int i] {
		get { return i == 0 ? x : (i == 1 ? y : z); }
		set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
	}

	public static float Magnitude(Vector3 v) { return v.magnitude; }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 Cross(Vector3 a, Vector3 b) {
		return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	/// <summary>
	/// t is not clamped here, so t = 2 gives a + 2(b - a); Unity's Vector3.Lerp clamps t to the
	/// range 0 to 1 and would give b.
	/// </summary>
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

	public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	static Quaternion Axis(Vector3 axis, float degrees) {
		float h = degrees * Mathf.Deg2Rad / 2;
		float s = (float)Math.Sin(h);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
	}

	// Unity turns about z, then x, then y.
	public static Quaternion Euler(float x, float y, float z) {
		return Axis(Vector3.up, y) * Axis(new Vector3(1, 0, 0), x) * Axis(Vector3.forward, z);
	}

	public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

	public Vector3 eulerAngles {
		get {
			float sx = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
			float ex = (float)Math.Asin(sx);
			float ey = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
			float ez = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
			return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
		}
	}

	static float Wrap(float radians) {
		float d = radians * Mathf.Rad2Deg % 360;
		return d < 0 ? d + 360 : d;
	}

	public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

	public static Quaternion LookRotation(Vector3 forward) {
		Vector3 f = forward.normalized;
		if (f.magnitude < 0.5f)
			return identity;
		Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
		if (r.magnitude < 0.5f)
			r = new Vector3(1, 0, 0);
		Vector3 u = Vector3.Cross(f, r);
		float trace = r.x + u.y + f.z;
		if (trace > 0) {
			float s = (float)Math.Sqrt(trace + 1) * 2;
			return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
		} else if (r.x > u.y && r.x > f.z) {
			float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
			return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
		} else if (u.y > f.z) {
			float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
			return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
		} else {
			float s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = 2 * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) { }

	public static Color red { get { return new Color(1, 0, 0); } }
	public static Color green { get { return new Color(0, 1, 0); } }
	public static Color blue { get { return new Color(0, 0, 1); } }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color black { get { return new Color(0, 0, 0); } }
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }

	public static Color Lerp(Color a, Color b, float t) {
		t = Mathf.Clamp(t, 0, 1);
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}

public struct Rect {
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Bounds {
	public Vector3 center, extents;

	public Bounds(Vector3 center, Vector3 size) { this.center = center; this.extents = size / 2; }

	public Vector3 size { get { return extents * 2; } }
	public Vector3 min { get { return center - extents; } }
	public Vector3 max { get { return center + extents; } }
}

public static class Mathf {
	public const float Deg2Rad = (float)(Math.PI / 180);
	public const float Rad2Deg = (float)(180 / Math.PI);
	public const float PI = (float)Math.PI;

	public static float Abs(float f) { return Math.Abs(f); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
}

public static class Random {
	static System.Random random = new System.Random();

	/// <summary>
	/// NextDouble gives a value in [0, 1), so 1 is never returned and the float Range below never
	/// returns max; in Unity both include their upper end.
	/// </summary>
	public static float value { get { return (float)random.NextDouble(); } }

	public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	public static float Range(float min, float max) { return min + (max - min) * value; }

	public static Vector3 insideUnitSphere {
		get {
			Vector3 v;
			do {
				v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
			} while (v.magnitude > 1);
			return v;
		}
	}
}

public static class Debug {
	/// <summary>
	/// Messages go to standard error, with a plain prefix for warnings and errors, rather than to
	/// the Unity console.
	/// </summary>
	public static void Log(object message) { Console.Error.WriteLine(message); }
	public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
	public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
}
}
