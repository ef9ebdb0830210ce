// A plain stand-in for the Unity engine: vectors, z-only rotations, Mathf and a seeded Random.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public static Vector2 down
        {
            get { return new Vector2(0f, -1f); }
        }

        public static Vector2 right
        {
            get { return new Vector2(1f, 0f); }
        }

        public Vector2 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y);
                return length > 1e-5f ? new Vector2(x / length, y / length) : zero;
            }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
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

        public static Vector3 forward
        {
            get { return new Vector3(0f, 0f, 1f); }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        // Equal when closer than 1e-5, as the engine compares.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return Distance(a, b) < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }
    }

    // Holds just the angle about z, in degrees.
    public struct Quaternion
    {
        float angle;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0f, 0f, (angle % 360f + 360f) % 360f); }
        }

        /// <summary>
        /// Keeps only the z angle and drops x and y, unlike Unity's Euler, which keeps all three.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { angle = euler.z };
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion { angle = -q.angle };
        }

        // Turns from a toward b by the fraction t, along the shorter way round.
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float delta = ((b.angle - a.angle) % 360f + 540f) % 360f - 180f;
            return new Quaternion { angle = a.angle + delta * Math.Clamp(t, 0f, 1f) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion { angle = a.angle + b.angle };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float radians = q.angle * MathF.PI / 180f;
            float cos = MathF.Cos(radians);
            float sin = MathF.Sin(radians);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Atan2(float y, float x)
        {
            return MathF.Atan2(y, x);
        }

        public static float Abs(float f)
        {
            return MathF.Abs(f);
        }
    }

    // Seeded, so that runs repeat.
    public static class Random
    {
        static System.Random generator = new System.Random(0);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// Lies in [0, 1) and never reaches 1, unlike Unity, where value and the float Range
        /// include their upper end. So Range(min, max) here never returns max.
        /// </summary>
        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float radius = MathF.Sqrt(value);
                float angle = value * 2f * MathF.PI;
                return new Vector2(radius * MathF.Cos(angle), radius * MathF.Sin(angle));
            }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}
