// Stand-in for Unity's engine, written for this project: vectors, rotations and random values.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only scaling and conversion to and from Vector3 are defined here; Unity's Vector2 also adds,
    /// subtracts and compares.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Turns z degrees around z first, then x around x, then y around y, as Unity does.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => Turn(0, 1, 0, euler.y) * Turn(1, 0, 0, euler.x) * Turn(0, 0, 1, euler.z);

        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        /// <summary>
        /// The rotation whose z axis points along forward and whose y axis leans toward upwards.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(upwards, f).normalized;
            Vector3 u = Vector3.Cross(f, r);
            // The matrix with columns r, u, f, read as Euler's angles in Unity's order.
            return Euler(new Vector3(Degrees(MathF.Asin(-f.y)), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y))));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }

        static Quaternion Turn(float x, float y, float z, float degrees)
        {
            float half = degrees * MathF.PI / 360;
            float s = MathF.Sin(half);
            return new Quaternion(x * s, y * s, z * s, MathF.Cos(half));
        }

        static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Random
    {
        /// <summary>
        /// A fresh seed on each run with no InitState to fix it, unlike Unity's Random.
        /// </summary>
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// NextDouble never returns 1, whereas Unity's Random.value can return both 0 and 1.
        /// </summary>
        public static float value => (float)source.NextDouble();

        /// <summary>
        /// Uniform over all rotations (Shoemake's method).
        /// </summary>
        public static Quaternion rotation
        {
            get
            {
                float u = value, a = value * 2 * MathF.PI, b = value * 2 * MathF.PI;
                float p = MathF.Sqrt(1 - u), q = MathF.Sqrt(u);
                return new Quaternion(p * MathF.Sin(a), p * MathF.Cos(a), q * MathF.Sin(b), q * MathF.Cos(b));
            }
        }
    }
}
