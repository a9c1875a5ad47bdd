/*
 * Generates m values of the additive sequence X(n+1) = (X(n) + X(n-1)) mod m, with x0 as the
 * current term and x_1 as the previous one. GetFullList fills the list directly without Next and
 * resets ActualIndex to 0 at the end, so it can be called again.
 */
using System.Collections.Generic;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public class Fibonacci : MethodBase
    {
        public Fibonacci()
        {
            Anterior = 0;
            ActualIndex = 0;
        }

        public uint x_1 { get; set; }

        public uint Anterior { get; private set; }

        public uint Actual { get; private set; }

        /// <summary>
        /// With m = 0 no value is produced.
        /// </summary>
        public override bool CanGenerateNext
        {
            get 
            {
                return ActualIndex < m;
            }
        }

        /// <summary>
        /// Shifts the pair forward, and the seeds themselves are never emitted. Example with x_1 =
        /// 0, x0 = 1 and m = 5: 1, 2, 3, 0, 3.
        /// </summary>
        public override uint GetNextValue()
        {
            uint newFib = (Anterior + Actual) % m;
            Anterior = Actual;
            Actual = newFib;
            return newFib % m;
        }

        public override List<RandomNumber> GetFullList()
        {
            List<RandomNumber> list = new List<RandomNumber>();
            Actual = x0;
            Anterior = x_1;
            while (CanGenerateNext)
            {
                uint newFib = GetNextValue();
                RandomNumber newNumber = new RandomNumber(m)
                {
                    n = this.ActualIndex,
                    Xn = newFib
                };
                list.Add(newNumber);
                ActualIndex++;
            }
            ActualIndex = 0;
            return list;
        }

        public override string ToString()
        {
            return string.Format("X₁ = ({0} + {1}) mod {2}",x_1,x0,m);
        }
    }
}
