/*
 * Multiplicative congruential generator X(n+1) = a·X mod m, computed in ulong; with a = 3, m = 7
 * and x0 = 1, the list from Congruential is 1, 3, 2, 6, 4, 5, 1.
 */
namespace Pseudogenerator.Common.Generators
{
    public class MultiplicativeCongruential : Congruential
    {
        public override bool CanGenerateNext
        {
            get
            {
                return a != 0 && m != 0;
            }
        }

        public override uint GetNextValue()
        {
            return (uint)(((ulong)a * this.ActualValue) % m);
        }

        public override string ToString()
        {
            return string.Format("X₁ = ({0} ٠ {1}) mod {2}", this.a, this.x0, this.m);
        }
    }
}
