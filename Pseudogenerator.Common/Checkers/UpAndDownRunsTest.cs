/*
 * Each value is marked 0 below 0.5 and 1 otherwise. Runs of equal marks are tallied by length into
 * (N+1)/2 cells, with longer runs going to the last cell. The test passes when the chi-square
 * statistic stays below the Chi2 bound for 0.05 and cells-1 degrees of freedom.
 */
using System;
using System.Collections.Generic;
using Pseudogenerator.Common.Generators.Core;
using Pseudogenerator.Common.Checkers.Core;

namespace Pseudogenerator.Common.Checkers
{
    public class UpAndDownRunsTest : TestBase
    {
        public override bool Test(List<RandomNumber> values)
        {
            if (values.Count <= 0) return false;
            double esperado, Ri;
            double x2 = 0;
            int[] fo, bin;
            int N = values.Count, a, b, longitud;
            double[] numeros = new double[N];
            for (int i = 0; i < N; i++)
            {
                numeros[i] = values[i].Uniform;
            }
            bin = new int[N];
            getbin2(numeros, bin, N);
            int clases = (N + 1) / 2;
            fo = new int[clases];
            // Each pass measures one run, with b stopping at the first differing mark or at the
            // end, and i = b-1 resumes there. For example, the marks 0,0,1 give one run of 2 and
            // one run of 1.
            for (int i = 0; i < N; i++)
            {
                a = bin[i];
                b = i;
                longitud = -1;
                do
                {
                    longitud++;
                    b++;
                }
                while ((b < N) && (bin[b] == a));
                if (longitud >= clases)
                {
                    longitud = clases - 1;
                }
                fo[longitud]++;
                i = b - 1;
            }
            for (int i = 0; i < clases; i++)
            {
                // Cell i holds runs of length k=i+1, whose expected count is (N-k+3)/2^(k+1). With
                // N=10 this gives 3 for k=1 and 1.375 for k=2.
                esperado = (N - i + 2) / Math.Pow(2, i + 2);
                x2 += Math.Pow(fo[i] - esperado, 2) / esperado;
            }
            Ri = Chi2.getchi2().ObtenerChi(0.05, clases - 1);

            return (x2 < Ri);
        }

        public void getbin2(double[] a, int[] b, int N)
        {
            for (int i = 0; i < N; i++)
            {
                if (a[i] < 0.5)
                {
                    b[i] = 0;
                }
                else
                {
                    b[i] = 1;
                }
            }
        }

        public override string TestName
        {
            get { return "Prueba de las corridas arriba y abajo"; }
        }
    }
}
