/*
 * Chi-square frequency test: entries equal to the first are dropped and the rest are counted into
 * n equal cells of [0,1]. The test passes when the statistic is below the 5% critical value for
 * n-1 degrees of freedom.
 */
namespace Pseudogenerator.Common.Checkers {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core;

    public class FrequencyTest : TestBase {

        public int n { get; private set; }

        /// <summary>
        /// Because n-1 must be a row in Alphas5, n can be 2 to 31 or one more than a multiple of 10
        /// up to 101.
        /// </summary>
        public FrequencyTest(int n) {
            if (n == 0) throw new Exception("El numero de subintervalos 'n' no puede ser 0.");

            if (Alphas5.FirstOrDefault(i => i[0] == n - 1) == null)
                throw new Exception("El numero de subintervalos 'n' es invalido.");

            this.n = n;
        }

        public override string TestName {
            get { return "Prueba de las frecuencias"; }
        }

        public override bool Test(List<Generators.Core.RandomNumber> values) {
            if (values.Count <= 0) return false;

            var numbers = values.Where(i => i != values[0]);

            var contadores = new int[n];
            foreach (var value in numbers) {
                contadores[GetSubintervalIndex(value.Uniform)]++;
            }

            double sum = 0;
            for (int i = 0; i < n; i++) {
                // Dividing by N and multiplying by n equals dividing by the expected count N/n.
                // With N=100 and n=10, a cell holding 13 adds 0.9.
                sum += Math.Pow(contadores[i] - (numbers.Count()/(double)n), 2)/numbers.Count()*n;
            }

            return sum < Alphas5.FirstOrDefault(i => i[0] == n - 1)[1];
        }

        private int GetSubintervalIndex(double value) {
            return GetSubintervalIndex(value, n);
        }
    }
}
