// Stand-in for Unity's Vector3, Quaternion, Mathf and Random (Unity is the host and is not rebuilt
// here): the members the scripts call.
namespace UnityEngine
{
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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
        }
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

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        // Unity's order: a rotation about z, then x, then y (degrees).
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * Mathf.Deg2Rad / 2;
            float s = Mathf.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, Mathf.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        // As in Unity, two rotations are equal when they are (almost) the same rotation.
        public static bool operator ==(Quaternion a, Quaternion b)
        {
            return System.Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.999999f;
        }

        public static bool operator !=(Quaternion a, Quaternion b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Uses the near-equal test here; Unity's Equals compares x, y, z and w exactly.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is Quaternion q && this == q;
        }

        /// <summary>
        /// A fixed 0 in this stub, so every quaternion falls in one hash bucket; Unity derives the
        /// hash from the four components.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(System.Math.PI / 180);
        public const float Rad2Deg = (float)(180 / System.Math.PI);

        public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
        public static float Sin(float f) { return (float)System.Math.Sin(f); }
        public static float Cos(float f) { return (float)System.Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        // Both bounds are included.
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
