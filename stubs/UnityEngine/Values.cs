// A stand-in for the Unity engine: the value types and Mathf.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public float sqrMagnitude { get { return x * x + y * y; } }

        public static Vector2 ClampMagnitude(Vector2 v, float maxLength)
        {
            float m = (float)Math.Sqrt(v.sqrMagnitude);
            return m > maxLength ? new Vector2(v.x / m * maxLength, v.y / m * maxLength) : v;
        }

        public static bool operator ==(Vector2 a, Vector2 b) { return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector2 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float dist = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (dist <= maxDistanceDelta || dist == 0) return target;
            return current + d * (maxDistanceDelta / dist);
        }

        public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        public static int Max(int a, int b) { return Math.Max(a, b); }

        public static float Lerp(float a, float b, float t)
        {
            t = t < 0 ? 0 : t > 1 ? 1 : t;
            return a + (b - a) * t;
        }

        // Moves towards the target like a critically damped spring, and lands on it rather than pass it.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unity's SmoothDamp also takes an optional maximum speed, unlimited by default, and
            // an optional frame time, Time.deltaTime by default. This stub has neither, so it
            // always uses Time.deltaTime with no speed limit.
            float dt = Time.deltaTime;
            if (dt <= 0) return current;
            float omega = 2f / Math.Max(0.0001f, smoothTime);
            float x = omega * dt;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (currentVelocity + omega * change) * dt;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            float output = target + (change + temp) * decay;
            if ((target - current > 0) == (output > target))
            {
                output = target;
                currentVelocity = 0;
            }
            return output;
        }
    }
}
