/*
 * Quadratic congruential generator X(n+1) = (d·X² + a·X + c) mod m, which needs a, c and d
 * positive and x0, a, c and d below m.
 */
using System;

namespace Pseudogenerator.Common.Generators
{
    public class CuadraticCongruential : MixedCongruential
    {
        public uint d { get; set; }

        public override bool CanGenerateNext
        {
            get
            {
                if (a <= 0 || c <= 0 || d <= 0)
                {
                    return false;
                }

                if (m <= x0 || m <= a || m <= c || m <= d)
                {
                    return false;
                }


                return true;
            }
        }

        public override uint GetNextValue()
        {
            // Each product is taken in ulong and reduced mod m before the next multiply, so no
            // term passes 2^64. Example with d = 2, a = 3, c = 1, m = 7 and X = 2: 8 + 6 + 1 = 15,
            // which gives 1.
            return (uint)(((ulong)d * ActualValue % m * ActualValue + (ulong)a * ActualValue % m + c) % m);
        }

        public override string ToString()
        {
            return string.Format("X₁ = (({0} ٠ {1}²) + ({2} ٠ {1}) + {3}) mod {4}", this.d, this.x0, this.a, this.c, this.m);
        }
    }
}
