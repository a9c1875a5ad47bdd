/*
 * Drops entries that compare equal to the first, then scales the mean's distance from 0.5 by √n
 * and divides by √(1/12). The test passes when |z| is below the 5% normal value 1.96. For example,
 * n=100 and mean 0.55 give z≈1.73, a pass.
 */
namespace Pseudogenerator.Common.Checkers {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core;
    using Generators.Core;

    public class AverageTest : TestBase {

        public override bool Test(List<RandomNumber> values) {
            if (values.Count <= 0) return false;

            var numbers = values.Where(v => v != values[0]);

            var n = numbers.Count();
            var average = numbers.Sum(r => r.Uniform)/n;
            var z0 = (average - .5)*Math.Sqrt(n);
            var varianza = Math.Sqrt(1d/12d);
            var z0Abs = z0/varianza;

            var significado = Distribution.FirstOrDefault(d => d[0] == 5);
            return Math.Abs(z0Abs) < significado[1];
        }

        public override string TestName {
            get { return "Prueba de los promedios"; }
        }
    }
}
