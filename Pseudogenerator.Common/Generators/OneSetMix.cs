/*
 * Shuffles with a single Green run. Its first k values form a fixed table, and for each index i
 * below m, greenList[i] picks table slot floor(k · Uniform), whose Xn is emitted. Output values
 * therefore come only from those k table entries.
 */
using System;
using System.Collections.Generic;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public class OneSetMix : Mix
    {
        public override bool CanGenerateNext
        {
            get
            {
                return m > k && k > 16;
            }
        }

        public override uint GetNextValue()
        {
            throw new NotSupportedException();
        }

        public override List<RandomNumber> GetFullList()
        {
            // A fresh Green replaces the lazily made one so that the current m and k are used.
            g = new Green() 
            {
                m = this.m, 
                k = this.k 
            };

            List<RandomNumber> list = new List<RandomNumber>();

            if (this.CanGenerateNext)
            {
                List<RandomNumber> greenList = new List<RandomNumber>(g.GetFullList());
                List<RandomNumber> fList = new List<RandomNumber>();
                
                for (int i = 0; i < this.k; i++)
                {
                    fList.Add(greenList[i]);
                }
                
                for (int i = 0; i < this.m; i++)
                {
                    // Uniform is below 1 because Green reduces mod m, so j stays in 0 .. k - 1;
                    // with k = 20, a Uniform of 0.37 gives slot 7.
                    int j = (int)(this.k * greenList[i].Uniform);

                    list.Add(new RandomNumber(m) 
                    {
                        n = (uint)i,
                        Xn = fList[j].Xn
                    });
                }
            }
            return list;
        }

        public override string ToString()
        {
            return string.Format("k = {0}, m = {1}", this.k, this.m);
        }
    }
}
