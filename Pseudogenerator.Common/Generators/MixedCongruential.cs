/*
 * Mixed congruential generator X(n+1) = (a·X + c) mod m; a, c and m must be nonzero, which also
 * keeps % m from dividing by zero.
 */
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public class MixedCongruential : Congruential
    {
        public uint c { get; set; }

        public override bool CanGenerateNext
        {
            get
            {
                return a != 0 && c != 0 && m != 0;
            }
        }

        public override uint GetNextValue()
        {
            // The ulong product keeps a·X from wrapping. Example with a = 3, c = 1, m = 5 and X =
            // 4: 13 mod 5 = 3.
            return (uint)(((ulong)a * this.ActualValue + c) % m);
        }

        public override string ToString()
        {
            // Placeholder {2} is m and {3} is c, so the text reads a, x0, c, m.
            return string.Format("X₁ = (({0} ٠ {1}) + {3}) mod {2}", this.a, this.x0, this.m, this.c);
        }
    }
}
