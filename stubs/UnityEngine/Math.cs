// A plain stand-in for the Unity engine: vectors, rotations, colours, rects and the math the scripts use.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y){
		this.x = x;
		this.y = y;
	}
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z){
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 down { get { return new Vector3(0, -1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

	public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }

	public static float Distance(Vector3 a, Vector3 b){
		return (a - b).magnitude;
	}

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
		return a + (b - a) * Mathf.Clamp(t, 0, 1);
	}
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w){
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	public static Quaternion AngleAxis(float angle, Vector3 axis){
		float half = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half) / axis.magnitude;
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b){
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator *(Quaternion q, Vector3 v){
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
		return new Vector3(r.x, r.y, r.z);
	}

	static float Dot(Quaternion a, Quaternion b){
		return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
	}

	static Quaternion Mix(Quaternion a, Quaternion b, float wa, float wb){
		Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		float n = (float)Math.Sqrt(Dot(q, q));
		return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
	}

	public static Quaternion Lerp(Quaternion a, Quaternion b, float t){
		t = Mathf.Clamp(t, 0, 1);
		return Mix(a, b, 1 - t, Dot(a, b) < 0 ? -t : t);
	}

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t){
		t = Mathf.Clamp(t, 0, 1);
		float dot = Dot(a, b), sign = dot < 0 ? -1 : 1;
		double angle = Math.Acos(Math.Min(1, Math.Abs(dot)));
		if (angle < 0.001){
			return Lerp(a, b, t);
		}
		return Mix(a, b, (float)(Math.Sin((1 - t) * angle) / Math.Sin(angle)), sign * (float)(Math.Sin(t * angle) / Math.Sin(angle)));
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a){
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static Color white { get { return new Color(1, 1, 1, 1); } }
}

// Measured from the top-left, as GUI rects are.
public struct Rect {
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height){
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public bool Contains(Vector2 point){
		// The right and bottom edges count as inside here, while Unity's Rect.Contains leaves its
		// far edges out.
		return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
	}

	public override string ToString(){
		// Bare numbers here, while Unity's Rect labels each value by name, as in x:, and shows two
		// decimals.
		return string.Format("({0}, {1}, {2}, {3})", x, y, width, height);
	}
}

public static class Mathf {
	public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

	public static int FloorToInt(float f){ return (int)Math.Floor(f); }
	public static int RoundToInt(float f){ return (int)Math.Round(f); }
	public static float Abs(float f){ return Math.Abs(f); }
	public static float Sqrt(float f){ return (float)Math.Sqrt(f); }

	public static float Clamp(float value, float min, float max){
		return value < min ? min : value > max ? max : value;
	}
}

public static class Random {
	static System.Random random = new System.Random();

	public static float Range(float min, float max){
		// Never returns max, since NextDouble stays below 1, while Unity's float Range can return
		// it.
		return min + (float)random.NextDouble() * (max - min);
	}
}

}
