// Plain stand-in for Unity's value types (UnityEngine: Vector2, Vector3, Color), so that the game's scripts run here.
using System;

#pragma warning disable 660, 661

namespace UnityEngine {
    /// <summary>
    /// Unlike Unity's Vector2, this stub has no magnitude property and no == or != operators, so
    /// comparing two Vector2 values with == does not compile here. Unity's Vector2 defines both,
    /// with == being approximate. Distance gets the length instead by converting the difference to
    /// Vector3.
    /// </summary>
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d) {
            return new Vector2(a.x * d, a.y * d);
        }

        public static float Distance(Vector2 a, Vector2 b) {
            return ((Vector3)(a - b)).magnitude;
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        // as in Unity: equal when closer than 1e-5
        public static bool operator ==(Vector3 a, Vector3 b) {
            return (a - b).magnitude < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b) {
            return !(a == b);
        }

        // the direction turns from a to b, the length goes linearly; t is clamped to 0..1
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
            t = Math.Max(0f, Math.Min(1f, t));
            float ma = a.magnitude;
            float mb = b.magnitude;
            if (ma == 0f || mb == 0f) return a + (b - a) * t;
            Vector3 na = a * (1f / ma);
            Vector3 nb = b * (1f / mb);
            float dot = Math.Max(-1f, Math.Min(1f, na.x * nb.x + na.y * nb.y + na.z * nb.z));
            Vector3 side = nb - na * dot;
            if (side.magnitude < 1e-6f) return a + (b - a) * t;
            float angle = (float)Math.Acos(dot) * t;
            Vector3 dir = na * (float)Math.Cos(angle) + side * ((float)Math.Sin(angle) / side.magnitude);
            return dir * (ma + (mb - ma) * t);
        }

        public override string ToString() {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
