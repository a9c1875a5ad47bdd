/*
 * Produces m values with a lagged sum. A Fibonacci run of n values taken mod n seeds the history.
 * Each new value is the sum mod m of the entry 25 places from the end and the entry n places from
 * the end. Each new value is appended to the history for later steps.
 */
using System;
using System.Collections.Generic;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public class MitchellMoore : MethodBase
    {
        public uint n { get; set; }

        public override bool CanGenerateNext
        {
            get { return n > 54 && m % 2 == 0; }
        }

        public override uint GetNextValue()
        {
            throw new NotSupportedException();
        }

        public override List<RandomNumber> GetFullList()
        {
            var fibonacci = new Fibonacci
            {
                x_1 = 0,
                x0 = 1,
                m = n
            };

            List<RandomNumber> list = new List<RandomNumber>();
            List<RandomNumber> auxList = new List<RandomNumber>(fibonacci.GetFullList());
            
            // At step i the history holds n + i entries, so the second term is entry i; with n =
            // 55 the first step adds entries 30 and 0.
            for (int i = 0; i < m; i++)
            {
                double first = auxList[auxList.Count - 1 - 24].Xn;
                double second = auxList[auxList.Count - (int)n].Xn;
                double result = (first + second) % m;

                auxList.Add(new RandomNumber(m) { n = (uint)i, Xn = (uint)result });
                list.Add(new RandomNumber(m) { n = (uint)i, Xn = (uint)result });
            }

            return list;
        }

        public override string ToString()
        {
            return string.Format("n={0}, m={1}", this.n, this.m);
        }
    }
}
