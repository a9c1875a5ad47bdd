/*
 * Runs a gap test on generated numbers. A value whose Uniform lies in [a, b] is a hit, and the
 * number of misses before the next hit is that gap's length. The gap counts are compared with a
 * geometric distribution with p = b - a through a chi-square statistic. The critical value comes
 * from the TestBase.Alphas5 row whose first entry equals n.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pseudogenerator.Common.Checkers.Core;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Checkers
{
    public class NumbersAsRealsDistanceTest: DistanceTest
    {
        private double _a;
        private double _b;

        /// <summary>
        /// Lower end of the hit interval; the width b - a is the hit probability p used for the
        /// expected counts.
        /// </summary>
        public double a
        {
            get
            {
                return _a;
            }
            set
            {
                _a = value;
            }
        }

        public double b
        {
            get
            {
                return _b;
            }
            set
            {
                _b = value;
            }
        }

        public NumbersAsRealsDistanceTest(int n, double a, double b)
            : base(n)
        {
            this.a = a;
            this.b = b;
        }

        public override bool Test(List<RandomNumber> values)
        {
            // The lambda's a is the table row, not the a property. If no row starts with n, a
            // zero-filled row is used and markedChi becomes 0.
            double[] alpha = TestBase.Alphas5.FirstOrDefault(a => a[0] == n);
            if (alpha == null)
            {
                alpha = new double[2];
            }
            double markedChi = alpha[1];
            double chi = 0.0;
            double p = (b - this.a);
            int sum = 0;
            int[] fo = new int[n + 1];
            double[] fe = new double[n + 1];
            // RandomNumber does not override equality, so this compares references and drops the
            // values[0] object before gaps are counted.
            var refValues = values.Where(v => v != values[0]).ToList();

            for (int k = 0; k < fo.Length; k++)
            {
                fo[k] = 0;
            }

            bool found = false;

            for (int i = 0; i < refValues.Count(); i++)
            {
                int j = 0;
                // For each hit, j counts the misses up to the next hit; a hit with no later hit
                // adds nothing because found stays false.
                if (refValues[i].Uniform >= this.a && refValues[i].Uniform <= b)
                {
                    for (int k = i + 1; k < refValues.Count; k++)
                    {
                        if (refValues[k].Uniform >= this.a && refValues[k].Uniform <= b)
                        {
                            found = true;
                            break;
                        }
                        else
                        {
                            j++;
                        }
                    }

                    if (found)
                    {
                        // Gap lengths below n each get their own class, and any gap of n or more
                        // lands in fo[n]. Example with n = 3: a gap of 1 adds to fo[1], and a gap
                        // of 5 adds to fo[3].
                        for (int k = 0; k < fo.Length; k++)
                        {
                            if (k == j && k < n)
                            {
                                fo[k]++;
                            }
                            else if (j >= n)
                            {
                                fo[n]++;
                                break;
                            }
                        }
                    }
                    // Cleared so the next hit starts its own search.
                    found = false;
                }
            }

            for (int k = 0; k < fo.Length; k++)
            {
                sum = sum + fo[k];
            }

            // Expected counts follow a geometric law: fe[k] = sum·p·(1-p)^k for k < n, and the
            // tail fe[n] = sum·(1-p)^n, so they add up to sum. Example: p = 0.3, n = 3 and sum =
            // 100 give 30, 21, 14.7 and 34.3.
            for (int k = 0; k < fe.Length; k++)
            {
                if (k == n)
                {
                    fe[k] = sum * Math.Pow(1.0 - p, n);
                }
                else
                {
                    fe[k] = sum * p * Math.Pow(1.0 - p, k);
                }
            }

            for (int k = 0; k < fo.Length; k++)
            {
                // With no counted gaps sum is 0, so every fe is 0 and each term is 0/0, which is
                // NaN, so the comparison below returns false.
                chi = chi + (Math.Pow(fo[k] - fe[k], 2) / fe[k]);
            }

            return chi < markedChi;

        }


        public override string TestName
        {
            get
            {
                return "Prueba de la distancia con Numeros como Reales";
            }
        }
    }
}
