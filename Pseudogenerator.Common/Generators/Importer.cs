/*
 * Reads numbers from the text in x0, one per line, and turns each into a RandomNumber whose
 * Uniform gives the parsed value back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public class Importer : MethodBase
    {
        /// <summary>
        /// Hides the base numeric x0 with a string; CanGenerateNext and GetFullList read this text.
        /// </summary>
        public new string x0 { get; set; }

        public override bool CanGenerateNext
        {
            get
            {
                return !string.IsNullOrEmpty(this.x0);
            }
        }

        /// <summary>
        /// Values come only from GetFullList.
        /// </summary>
        public override uint GetNextValue()
        {
            throw new NotSupportedException();
        }

        public override List<RandomNumber> GetFullList()
        {
            string[] numbers = x0.Split('\n');
            uint n = 0;
            List<RandomNumber> randoms = new List<RandomNumber>();
            foreach (string number in numbers)
            {
                double r = 0;
                // Lines that do not parse in the current culture are skipped and do not use up an
                // index.
                if (double.TryParse(number, out r))
                {
                    int count = 0;
                    // Shifts the decimal point right until the printed value has no separator or
                    // negative exponent, at most nine times; count becomes the power of ten used
                    // as the modulus. Example: 0.25 becomes 25 with modulus 100, so Uniform is
                    // 0.25, while 7 keeps modulus 1.
                    while ((r.ToString().Contains(".") || r.ToString().Contains(",") || r.ToString().Contains("E-")) && count < 9)
                    {
                        r = r * 10;
                        count++;
                    }
                    randoms.Add(new RandomNumber((uint)Math.Pow(10, count))
                    {
                        n = n,
                        Xn = (uint)Math.Round(r)
                    });
                    n++;
                }
            }
            return randoms;
        }
    }
}
