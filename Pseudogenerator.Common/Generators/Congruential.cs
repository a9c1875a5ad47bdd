/*
 * Lists a congruential sequence from x0 until a value comes back. Each loop test calls Next,
 * stopping when Next returns x0 again or returns a value already in the list. The value that
 * closed the cycle is then appended once more. Example with a mixed generator, a = 3, c = 1, m = 5
 * and x0 = 1: 1, 4, 3, 0 and then 1.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public abstract class Congruential : MethodBase
    {
        public uint a { get; set; }

        public override List<RandomNumber> GetFullList()
        {
            bool started = false;
            List<RandomNumber> list = new List<RandomNumber>();
            int i = 1;
            this.ResetActualValue();
            while ((this.Next() != this.x0 || i == 0 || !started) && list.Where(r => r.Xn == this.ActualValue).Count() == 0)
            {
                started = true;
                list.Add(new RandomNumber(m)
                {
                    n = this.ActualIndex,
                    Xn = this.ActualValue
                });
                i++;
                if (i == Math.Pow(2, 32))
                {
                    break;
                }
            }
            // If CanGenerateNext is false, Next never moves ActualValue from 0, so the list holds
            // two entries with Xn 0.
            list.Add(new RandomNumber(m)
                {
                    n = this.ActualIndex,
                    Xn = this.ActualValue
                });
            return list;
        }
    }
}
