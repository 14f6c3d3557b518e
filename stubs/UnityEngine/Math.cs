// Stand-in for the Unity engine: vectors, rotations and colours. Not Unity's code; only the
// members the game's scripts call.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// The scripts move only in world space.
    /// </summary>
    public enum Space
    {
        World
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// The rotation that turns +Z to the given direction, keeping +Y up.
        /// </summary>
        internal static Quaternion LookRotation(Vector3 forward)
        {
            // A zero forward, or one straight up or down, gives NaN from the normalizing here, so
            // the rotation comes out NaN; Unity returns the identity rotation for a zero vector
            // and logs a message.
            Num.Vector3 f = Num.Vector3.Normalize(new Num.Vector3(forward.x, forward.y, forward.z));
            Num.Vector3 r = Num.Vector3.Normalize(Num.Vector3.Cross(Num.Vector3.UnitY, f));
            Num.Vector3 u = Num.Vector3.Cross(f, r);
            Num.Quaternion q = Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(
                r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);

        public static Color white => new Color(1, 1, 1, 1);
    }
}
