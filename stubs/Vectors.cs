// A stand-in for the Unity engine, not the engine: vectors and the little maths the game's
// scripts call.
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

        public static Vector2 up => new Vector2(0f, 1f);
        public static Vector2 down => new Vector2(0f, -1f);
        public static Vector2 left => new Vector2(-1f, 0f);
        public static Vector2 right => new Vector2(1f, 0f);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        // Moves current towards target by at most maxDistanceDelta, never past it.
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector3 towards = (Vector3)target - current;
            float distance = towards.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return (Vector3)current + towards * (maxDistanceDelta / distance);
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

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        // t is clamped to 0..1.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        // Turns a's direction towards b's through the angle between them, and takes the length
        // from a's to b's; t is clamped to 0..1.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float lengthA = a.magnitude;
            float lengthB = b.magnitude;
            if (lengthA == 0f || lengthB == 0f)
            {
                return Lerp(a, b, t);
            }
            Vector3 from = a * (1f / lengthA);
            Vector3 to = b * (1f / lengthB);
            float cos = Math.Clamp(from.x * to.x + from.y * to.y + from.z * to.z, -1f, 1f);
            Vector3 across = to - from * cos;
            if (across.magnitude < 1e-6f)
            {
                return Lerp(a, b, t);
            }
            float angle = (float)Math.Acos(cos) * t;
            Vector3 direction = from * (float)Math.Cos(angle) + across * ((float)Math.Sin(angle) / across.magnitude);
            return direction * (lengthA + (lengthB - lengthA) * t);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity => new Quaternion { w = 1f };
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            // A given seed repeats the same sequence here, but not the numbers that Unity's own
            // generator gives for that seed.
            generator = new System.Random(seed);
        }

        // maxExclusive is never returned.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }
}
