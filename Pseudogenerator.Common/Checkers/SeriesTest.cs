/*
 * Runs the serial test on consecutive pairs. After values[0] is dropped, ubicar places each
 * overlapping pair (x_i, x_i+1) into a 5×5 grid of cells 0.2 wide. The chi-square statistic
 * against an equal expected count per cell is compared with the value Chi2 gives for 0.05 and k*k
 * - 2. ubicar writes into the vec_sub and m_fo fields that Test builds, so it works only after
 * Test has set them up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pseudogenerator.Common.Checkers.Core;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Checkers
{
    public class SeriesTest : TestBase
    {
        private double[] vec_sub;
        private int[,] m_fo;

        public override string TestName
        {
            get
            {
                return "Prueba de series";
            }
        }

        public override bool Test(List<RandomNumber> values)
        {
            if (values.Count <= 0)
            {
                return false;
            }


            // Compares references, so the values[0] object itself is removed; only the Uniform
            // values are kept.
            var refValues = values.Where(r => r != values[0]).Select(r => r.Uniform).ToList();
            

            double np;
            double chi = 0;
            double chi2;
            int n = refValues.Count();
            int k = 5;
            double[] pares = new double[n];

            for (int i = 0; i < refValues.Count(); i++)
            {
                pares[i] = refValues[i];
            }

            vec_sub = new double[k];
            m_fo = new int[k, k];
            // Expected count per cell for n - 1 pairs; for example, 101 values after the drop give
            // 100 pairs and 4 per cell.
            np = (n - 1) / (Math.Pow(k, 2));

            for (int i = 0; i < k; i++)
            {
                vec_sub[i] = (double)i / k;
            }

            for (int i = 0; i < n - 1; i++)
            {
                ubicar(pares[i], pares[i + 1], k);
            }

            for (int i = 0; i < k; i++)
            {
                for (int j = 0; j < k; j++)
                {
                    chi = chi + Math.Pow(m_fo[i, j] - np, 2);
                }
            }
            // Multiplying by k²/(n-1) divides each squared deviation by np, giving the usual
            // chi-square form.
            chi = chi * Math.Pow(k, 2) / (n - 1);

            Chi2 obj = Chi2.getchi2();
            chi2 = obj.ObtenerChi(0.05, k * k - 2);

            return chi < chi2;
        }

        /// <summary>
        /// Finds the cell index of a and b: index i when the value lies in [vec_sub[i],
        /// vec_sub[i+1]), and the last index n - 1 for values from vec_sub[n-1] up to 1. Example
        /// with n = 5: 0.41 goes to 2 and 0.93 to 4. A value outside [0, 1] leaves -1, and the
        /// increment throws.
        /// </summary>
        public void ubicar(double a, double b, int n)
        {
            int pa = -1;
            int pb = -1;

            for (int i = 0; i < n - 1; i++)
            {

                if (a >= vec_sub[i] && a < vec_sub[i + 1])
                {
                    pa = i;
                }
                else if (i == n - 2 && a >= vec_sub[i + 1] && a <= 1)
                {
                    pa = i + 1;
                }

                if (b >= vec_sub[i] && b < vec_sub[i + 1])
                {
                    pb = i;
                }
                else if (i == n - 2 && b >= vec_sub[i + 1] && b <= 1)
                {
                    pb = i + 1;
                }
            }

            m_fo[pa, pb]++;
        }
    }
}
