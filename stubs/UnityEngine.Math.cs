// Stand-in for the game engine's value types (UnityEngine): the engine can't be had here, so these
// plain structs hold only the members that src/ calls, doing their plain arithmetic.
using System;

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

        public Vector3(float x, float y) : this(x, y, 0f)
        {
        }

        public static Vector3 zero
        {
            get
            {
                return new Vector3(0f, 0f, 0f);
            }
        }

        public static Vector3 one
        {
            get
            {
                return new Vector3(1f, 1f, 1f);
            }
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
    }

    public struct Quaternion
    {
        public float x;

        public float y;

        public float z;

        public float w;

        public static Quaternion identity
        {
            get
            {
                Quaternion quaternion = new Quaternion();
                quaternion.w = 1f;
                return quaternion;
            }
        }
    }

    /// <summary>
    /// Kept as its four edges, so setting one edge leaves the opposite edge where it was.
    /// </summary>
    public struct Rect
    {
        public float xMin;

        public float xMax;

        public float yMin;

        public float yMax;

        public Rect(float x, float y, float width, float height)
        {
            this.xMin = x;
            this.yMin = y;
            this.xMax = x + width;
            this.yMax = y + height;
        }

        public Rect(Rect source)
        {
            this = source;
        }

        public override string ToString()
        {
            return string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", this.xMin, this.yMin, this.xMax - this.xMin, this.yMax - this.yMin);
        }
    }

    public struct Bounds
    {
        public Vector3 center;

        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min
        {
            get
            {
                return this.center - this.size * 0.5f;
            }
        }

        public Vector3 max
        {
            get
            {
                return this.center + this.size * 0.5f;
            }
        }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            this.size = max - min;
            this.center = min + this.size * 0.5f;
        }

        /// <summary>
        /// Grows the size by the amount on each axis, the centre staying.
        /// </summary>
        public void Expand(Vector3 amount)
        {
            this.size = this.size + amount;
        }
    }

    public struct Color
    {
        public float r;

        public float g;

        public float b;

        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color operator *(Color c, float d)
        {
            return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
        }

        public static Color operator /(Color c, float d)
        {
            return new Color(c.r / d, c.g / d, c.b / d, c.a / d);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        /// <summary>
        /// True when the two differ by no more than float rounding: a millionth of the larger
        /// magnitude, or a few float epsilons near zero.
        /// </summary>
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(a - b) <= Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
        }

        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
    }
}
