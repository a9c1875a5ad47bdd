/*
 * Builds a lagged additive sequence on top of a Fibonacci run. The m Fibonacci values with seeds 0
 * and 1 form the history. Each new value is the sum mod m of the entry k places from the end of
 * that history and the entry at ActualIndex. Every new value is also appended to the history, so
 * later steps draw on generated values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public class Green : MethodBase
    {
        public uint k { get; set; }

        public uint vn { get; private set; }

        public uint vnk { get; private set; }

        public override bool CanGenerateNext
        {
            get
            {
                // The loop runs while ActualIndex <= m, so GetFullList returns m + 1 values, or
                // none when k <= 5 or m <= k.
                return k > 5 && ActualIndex <= m && m > k;
            }
        }

        public override uint GetNextValue()
        {
            return (vn + vnk) % m;
        }

        public override List<RandomNumber> GetFullList()
        {
            List<RandomNumber> list = new List<RandomNumber>();
            Fibonacci fibonacciGen = new Fibonacci()
            {
                m = this.m,
                x_1 = 0,
                x0 = 1
            };

            var fibonacciList = fibonacciGen.GetFullList();

            while (this.CanGenerateNext)
            {
                // Uniform * m, rounded, turns the stored fraction back into Xn. The history starts
                // with m > k entries and grows by one each step, so Count - k and ActualIndex
                // always fall inside it. For m = 10 and k = 6 the first step uses indices 4 and 0.
                vn = (uint)Math.Round(fibonacciList[fibonacciList.Count() - (int)k].Uniform * m);
                vnk = (uint)Math.Round(fibonacciList[(int)ActualIndex].Uniform * m);

                uint newVal = GetNextValue();
                RandomNumber newNumber = new RandomNumber(m)
                {
                    n = this.ActualIndex,
                    Xn = newVal
                };
                list.Add(newNumber);
                fibonacciList.Add(newNumber);
                ActualIndex++;
            }
            ActualIndex = 0;
            return list;
        }

        public override string ToString()
        {
            return string.Format("k = {0}, m = {1}", this.k, this.m);
        }
    }
}
