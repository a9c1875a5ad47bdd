/*
 * Checks a sequence for runs of rising or falling neighbours. Each adjacent pair is marked 0 when
 * the next value is larger and 1 otherwise. Runs of equal marks are tallied by length and compared
 * with expected counts through a chi-square statistic. Expected counts are only built for at most
 * 20 values, and longer inputs always fail. Before the statistic is summed, rodar folds sparse
 * expected cells into earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pseudogenerator.Common.Generators.Core;
using Pseudogenerator.Common.Checkers.Core;

namespace Pseudogenerator.Common.Checkers
{
    public class AboveAndBelowTheAverageRunsTest : TestBase
    {
        public override bool Test(List<RandomNumber> values)
        {
            Chi2 Alfa = Chi2.getchi2();
            if (values.Count <= 0) return false;
            double Ri, x2 = 0;
            double[] fe;
            int N = values.Count, a, b, longitud = 0, Num = 5;
            double[] numeros = new double[N];
            for (int i = 0; i < N; i++)
            {
                numeros[i] = values[i].Uniform;
            }
            int[] bin = new int[N];
            getbin(numeros, bin, N);
            int[] fo = new int[N];
            fe = new double[N];
            // Each pass measures one run that starts at i, and longitud counts the repeats after
            // its first mark, so a run of one mark goes to fo[0]. Setting i to b-1 makes the next
            // pass start at the first differing mark. For example, 0.2, 0.5, 0.3, 0.4 give the
            // marks 0,1,0 and three runs in fo[0].
            for (int i = 0; i < N - 1; i++)
            {
                a = bin[i];
                b = i;
                longitud = -1;
                do
                {
                    longitud++;
                    b++;
                }
                while ((b < N - 1) && (bin[b] == a));
                // Runs longer than Num marks all share cell Num.
                if (longitud >= Num)
                {
                    longitud = Num;
                }
                fo[longitud]++;
                i = b - 1;

            }
            //comparacion con chi2
            if (N <= 20)
            {
                for (int i = 0; i < N; i++)
                {
                    if (i != N - 1)
                    {
                        // The expected count of runs of length k=i+1 is
                        // 2(N(k²+3k+1)-(k³+3k²-k-4))/(k+3)!. For N=10 and k=1 this is 102/24 =
                        // 4.25.
                        fe[i]=((2*(N*((i+1)*(i+1)+3*(i+1)+1)-(Math.Pow(i+1,3)+3*Math.Pow(i+1,2)-(i+1)-4)))/fact(i + 4));
                    }
                    else
                    {
                        fe[i] = 2 / fact(N);

                    }
                }
                rodar(fo, fe, N);
                // Summation stops at the first cell whose expected count rodar set to zero.
                for (int i = 0; fe[i] != 0; i++)
                {
                    x2 += (Math.Pow(fo[i] - fe[i], 2) / (fe[i]));
                }

            }
            else
            {
                // More than 20 values sets the statistic to long.MaxValue, so the comparison below
                // fails.
                x2 = long.MaxValue;
            }
            Ri = Alfa.ObtenerChi((0.05), Num - 1);

            return (x2 < Ri);
        }

        /// <summary>
        /// From index 1 onward, each cell whose expected count is below 5 is moved, together with
        /// its observed count, into the nearest earlier cell that still has a positive expected
        /// count. Cell 0 itself is never moved.
        /// </summary>
        public void rodar(int[] a, double[] fe, int N)
        {
            for (int i = 1; i < N; i++)
            {
                if (fe[i] < 5)
                {
                    for (int j = i - 1; j >= 0; j--)
                    {
                        if (fe[j] > 0)
                        {
                            fe[j] += fe[i];
                            fe[i] = 0;
                            a[j] += a[i];
                            a[i] = 0;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Multiplies 2·3·…·x in a long, and any x below 2 gives 1.
        /// </summary>
        public long fact(int x)
        {
            long num = 1;
            for (int i = 2; i <= x; i++)
            {
                num *= i;
            }
            return num;
        }
        /// <summary>
        /// Only indexes 0 to N-2 are written, and the run loop never reads the last mark.
        /// </summary>
        public void getbin(double[] a, int[] b, int N)
        {
            for (int i = 0; i < N - 1; i++)
            {
                if (a[i] < a[i + 1])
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
            get { return "Prueba de las corridas arriba y abajo del promedio"; }
        }
    }
}
