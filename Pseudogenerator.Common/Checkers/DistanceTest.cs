/*
 * Base for distance tests that keeps the subinterval count n. The constructor throws for 0 and for
 * any n missing from the degrees-of-freedom column of Alphas5.
 */
namespace Pseudogenerator.Common.Checkers {
    using System;
    using System.Linq;
    using Core;

    public abstract class DistanceTest : TestBase {

        public int n { get; private set; }

        public DistanceTest(int n) {
            if (n == 0) throw new Exception("El numero de subintervalos 'n' no puede ser 0.");

            if (Alphas5.FirstOrDefault(i => i[0] == n) == null)
                throw new Exception("El numero de subintervalos 'n' es invalido.");

            this.n = n;
        }
    }
}
