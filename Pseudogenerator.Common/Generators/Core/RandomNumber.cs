/*
 * Pairs a raw value Xn and its index n with the modulus that produced it, so Uniform maps Xn to a
 * fraction: Xn = 3 with modulus 8 gives 0.375, and modulus 0 gives 0.
 */
using System;

namespace Pseudogenerator.Common.Generators.Core
{
    public class RandomNumber
    {
        private readonly double modulo;

        public RandomNumber(uint Modulo)
        {
            this.modulo = Modulo;
        }

        public UInt32 n { get; set; }

        public UInt32 Xn { get; set; }

        public double Uniform
        {
            get
            {
                if (modulo != 0)
                {
                    return Xn / modulo;
                }
                return 0;
            }
        }
    }
}
