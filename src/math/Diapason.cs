/*
 * Interval between two floats given in either order. Length, min, max and centre do not depend on
 * which end is a and which is b.
 */
using UnityEngine;

namespace math
{
    public struct Diapason
    {
        public float a;

        public float b;

        public float length
        {
            get
            {
                return Mathf.Abs(this.a - this.b);
            }
        }

        public float max
        {
            get
            {
                return (this.a <= this.b ? this.b : this.a);
            }
        }

        public float min
        {
            get
            {
                return (this.a >= this.b ? this.b : this.a);
            }
        }

        public float center
        {
            get
            {
                return (this.a + this.b) * 0.5f;
            }
        }

        public Diapason(float aValue, float bValue)
        {
            this.a = aValue;
            this.b = bValue;
        }

        public bool Contains(float value)
        {
            // Example with a=5, b=2: min is 2, max is 5, length is 3 and centre is 3.5.
            // Contains(2) is true, but ContainsStrict(2) is false.
            return value >= this.min && value <= this.max;
        }

        public bool ContainsStrict(float value)
        {
            return value > this.min && value < this.max;
        }

        public void InverseSign()
        {
            // Mirrors the interval about zero: (2, 5) becomes (-2, -5), so min becomes -5.
            this.a = -this.a;
            this.b = -this.b;
        }
    }
}
