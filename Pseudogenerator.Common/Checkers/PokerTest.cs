/*
 * Runs the poker test. Each Uniform value is scaled to a five-digit hand, and getfo sorts the
 * hands into seven classes by how their digits repeat. rodar then folds classes whose expected
 * count is below 5 into an earlier class. The chi-square statistic over the remaining classes must
 * stay below the value Chi2 returns for 0.05 and the class count minus one. getfo and rodar write
 * into the arrays passed to them, so Test owns all the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pseudogenerator.Common.Checkers.Core;
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Checkers
{
    public class PokerTest: TestBase
    {
        public override bool Test(List<RandomNumber> values)
        {
            int n = values.Count;

            if (n <= 0)
            {
                return false;
            }

            int[] vec;
            int[] vec_fo;
            double chi = 0;
            double chi2;
            double[] fe;
            // Class probabilities in the same order as vec_fo: all different, one pair, two pairs,
            // three of a kind, full house, four of a kind, five of a kind.
            double[] probs = { 0.3024, 0.504, 0.108, 0.072, 0.009, 0.0045, 0.0001 };

            vec = new int[n];
            vec_fo = new int[7];
            fe = new double[7];


            double[] x = new double[n];
            for (int i = 0; i < n; i++)
            {
                x[i] = values[i].Uniform;
            }

            for (int i = 0; i < n; i++)
            {
                // Keeps the first five decimals as an integer and drops the rest; a value below
                // 0.1 gives fewer than five digits, which getfo pads with zeros.
                vec[i] = (int)(x[i] * 100000);
            }

            getfo(vec, vec_fo);

            for (int i = 0; i < vec_fo.Length; i++)
            {
                fe[i] = probs[i] * n;
            }

            rodar(vec_fo, fe);

            for (int i = 0; i < fe.Length; i++)
            {
                if (fe[i] > 0)
                {
                    chi = chi + (Math.Pow(vec_fo[i] - fe[i], 2) / fe[i]);
                }
            }

            // Degrees of freedom count only the classes that still have an expected frequency
            // after rodar.
            chi2 = Chi2.getchi2().ObtenerChi(0.05, fe.Count(f => f > 0) - 1);

            return chi < chi2;

        }

        /// <summary>
        /// Classifies each hand by n, the largest count of one digit, and r, the largest count
        /// among the other digits; pos records which digit gave n so it is left out of r. Example:
        /// 12321 counts 1:2, 2:2, 3:1, so n = 2 and r = 2, a two-pairs hand.
        /// </summary>
        public void getfo(int[] vec, int[] vec_fo)
        {
            int n, r;
            int pos = 0;
            string s;
            int[] digitos = new int[10];

            limpiar(digitos);

            for (int i = 0; i < vec.Length; i++)
            {
                s = "";
                n = 0;
                r = 0;
                s = s + vec[i];
                limpiar(digitos);

                // Shorter strings lost their leading zeros, so those are counted as zeros: 4512 is
                // read as 04512 and gives all different digits.
                if (s.Length < 5)
                {
                    digitos[0] = 5 - s.Length;
                    n = digitos[0];
                    pos = 0;
                }

                foreach (char sp in s)
                {
                    int spt = sp - '0';
                    digitos[spt]++;
                    if (digitos[spt] > n)
                    {
                        n = digitos[spt];
                        pos = spt;
                    }
                }

                if(n == 4)
                {
                    vec_fo[5]++;
                }
                else if(n == 5)
                {
                    vec_fo[6]++;
                }
                else if(n <= 3)
                {
                    // r is only needed to tell three of a kind from a full house and one pair from
                    // two pairs.
                    for(int j = 0; j < digitos.Length; j++)
                    {
                        if(digitos[j] > r && j != pos)
                        {
                            r = digitos[j];
                        }
                    }

                    if(n == 3 && r == 1)
                    {
                        vec_fo[3]++;
                    }
                    else if(n == 3 && r == 2)
                    {
                        vec_fo[4]++;
                    }
                    else if(n == 2 && r == 2)
                    {
                        vec_fo[2]++;
                    }
                    else if(n == 2 && r == 1)
                    {
                        vec_fo[1]++;
                    }
                    else if(n == 1)
                    {
                        vec_fo[0]++;
                    }
                }
            }
        }


        public void limpiar(int[] digitos)
        {
            for (int i = 0; i < digitos.Length; i++)
            {
                digitos[i] = 0;
            }
        }

        /// <summary>
        /// Folds each class from index 1 on whose expected count is below 5 into the nearest
        /// earlier class that still has a positive expectation, moving both expected and observed
        /// counts; class 0 is never folded. After the first move fe[i] is 0, so the remaining j
        /// steps add nothing. Example with 100 values: 0.9, 0.45 and 0.01 for classes 4 to 6 all
        /// end in class 3, which becomes 8.56.
        /// </summary>
        public void rodar(int[] a, double[] fe)
        {
            for (int i = 1; i < fe.Length; i++)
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
                        }
                    }
                }
            }
        }

        public override string TestName
        {
            get
            {
                return "Prueba de Poker";
            }
        }
    }
}
