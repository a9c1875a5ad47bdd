/*
 * Combines a Green run and a MitchellMoore run that share m: for each index i below m, the two
 * values at i are added mod m. k configures Green and n configures MitchellMoore.
 */
using System;
using System.Collections.Generic;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public class Mixed : MethodBase
    {
        public uint k { get; set; }
        public uint n { get; set; }
        
        public override bool CanGenerateNext
        {
            get
            {
                return k > 15 && ActualIndex <= m && m > k && n > 54;
            }
        }

        public override uint GetNextValue()
        {
            throw new NotSupportedException();
        }

        public override List<RandomNumber> GetFullList()
        {
            var greenGenerator = new Green
            {
                m = m,
                k = k
            };

            var mitchellGenerator = new MitchellMoore()
            {
                m = m,
                n = n
            };

            var list = new List<RandomNumber>();

            var greenList = new List<RandomNumber>(greenGenerator.GetFullList());
            var mitchellList = new List<RandomNumber>(mitchellGenerator.GetFullList());


            // Green returns no values when k <= 5 or m <= k, and the result is then empty.
            if (mitchellList.Count != 0 && greenList.Count != 0)
            {
                for (int i = 0; i < m; i++)
                {
                    // Uniform * m turns each entry back to its Xn scale before the sum. Green
                    // supplies m + 1 entries and MitchellMoore m, so index i < m exists in both.
                    // Example with m = 100: 40 and 75 give 15.
                    double first = (greenList[i].Uniform * m + mitchellList[i].Uniform * m) % m;
                    mitchellList.Add(new RandomNumber(m) { n = (uint)i, Xn = (uint)first });
                    list.Add(new RandomNumber(m) { n = (uint)i, Xn = (uint)first });
                }
            }

            return list;
        }

        public override string ToString()
        {
            return string.Format("k = ({0}), m =({1}), n =({2})", k, m, n);
        }
    }
}
