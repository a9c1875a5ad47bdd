/*
 * Shuffles with two Green runs. The first k values of the second run form the table, and each
 * value i below m of the first run selects slot floor(k · Uniform) of that table, whose Xn is
 * emitted. Both runs are rebuilt on each call from the current m and k. Nothing is produced unless
 * m > k > 16.
 */
using System;
using System.Collections.Generic;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public class TwoSetsMix : Mix
    {
        private Green _g2;
        /// <summary>
        /// Second Green source, created on first read like g in Mix, with the m and k current at
        /// that moment.
        /// </summary>
        protected Green g2
        {
            get
            {
                if (_g2 == null)
                {
                    g2 = new Green()
                    {
                        m = this.m,
                        k = this.k
                    };
                }
                return _g2;
            }
            set
            {
                _g2 = value;
            }
        }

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
            this.g = new Green()
            {
                m = this.m,
                k = this.k
            };

            this.g2 = new Green()
            {
                m = this.m,
                k = this.k
            };

            List<RandomNumber> list = new List<RandomNumber>();

            if (this.CanGenerateNext)
            {
                List<RandomNumber> greenList = new List<RandomNumber>(g.GetFullList());
                List<RandomNumber> greenList2 = new List<RandomNumber>(g2.GetFullList());
                List<RandomNumber> fList = new List<RandomNumber>();
                for (int i = 0; i < k; i++)
                {
                    fList.Add(greenList2[i]);
                }
                // Green yields m + 1 values, so greenList[i] exists for every i < m; since Uniform
                // < 1, slot j stays below k. With k = 17, a Uniform of 0.5 gives slot 8.
                for (int i = 0; i < m; i++)
                {
                    int j = (int)(k * greenList[i].Uniform);
                    list.Add(new RandomNumber(m) { n = (uint)i, Xn = fList[j].Xn });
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
