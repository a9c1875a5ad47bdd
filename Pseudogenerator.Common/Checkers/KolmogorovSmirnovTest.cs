/*
 * Kolmogorov-Smirnov check: after entries equal to the first are dropped, the sorted values are
 * compared with the steps (j+1)/n. The test passes when the largest gap is below the 5% critical
 * value.
 */
namespace Pseudogenerator.Common.Checkers {
    using System;
    using System.Linq;
    using Core;

    public class KolmogorovSmirnovTest : TestBase {
        public override bool Test(System.Collections.Generic.List<Generators.Core.RandomNumber> values) {
            int n = values.Count - 1;
            if (n <= 0) return false;

            var ordenados = values.Where(i => i != values[0])
				                  .OrderBy(i => i.Uniform)
				                  .Select(i => i.Uniform);

            var esperados = new double[n];
	        for (int j = 0; j < n; j++) esperados[j] = (j + 1) / (double) n;

            var diferencias = new double[n];
	        var indice = 0;
	        foreach (var value in ordenados) {
		        diferencias[indice] = Math.Abs(value - esperados[indice]);
		        indice++;
	        }

	        double tabla;
	        // More than 100 values use the bound 1.36/√count. Otherwise the first Significado row
	        // with size at least n is used, so n=22 takes 0.264, and finding no row means failure.
	        if (ordenados.Count() > 100) tabla = 1.36/Math.Sqrt(ordenados.Count());
	        else {
		        if (Significado.FirstOrDefault(j => j[0] >= n) == null) return false;
		        tabla = Significado.FirstOrDefault(j => j[0] >= n)[1];
	        }

	        return diferencias.Max() < tabla;
        }

        public override string TestName {
            get { return "Prueba de Kolmogorov-Smirnov"; }
        }
    }
}
