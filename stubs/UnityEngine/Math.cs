// Plain stand-in for the Unity engine (not Unity): vectors, rotations and random numbers.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : default;
        public void Normalize() => this = normalized;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator /(Vector3 a, float f) => new(a.x / f, a.y / f, a.z / f);
        /// <summary>Equal when closer than 1e-5, as in the engine.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    /// <summary>Held as Euler angles in degrees; default is the identity.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; set; }
        public static Quaternion identity => default;

        /// <summary>Turns v about z, then x, then y, the engine's order for Euler angles.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var e = q.eulerAngles;
            (v.x, v.y) = Turn(v.x, v.y, e.z);
            (v.y, v.z) = Turn(v.y, v.z, e.x);
            (v.z, v.x) = Turn(v.z, v.x, e.y);
            return v;
        }

        static (float, float) Turn(float a, float b, float degrees)
        {
            var (sin, cos) = MathF.SinCos(degrees * MathF.PI / 180);
            return (a * cos - b * sin, a * sin + b * cos);
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, so every run repeats the same numbers, unlike Unity, whose generator
        /// starts from a varying seed.
        /// </summary>
        internal static System.Random generator = new(1);
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
