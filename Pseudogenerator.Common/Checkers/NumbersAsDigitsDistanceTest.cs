/*
 * Gap test on decimal digits. After entries equal to the first are dropped, each value is written
 * with up to 15 decimals and its digits are strung together. For each digit, the digits up to its
 * next repeat are counted, with gaps of n or more sharing cell n. The tallies are then compared
 * with a geometric distribution of ratio 0.1 by a chi-square test.
 */
namespace Pseudogenerator.Common.Checkers {
    using System;
    using System.Linq;
    using System.Collections.Generic;

    public class NumbersAsDigitsDistanceTest : DistanceTest {

        public NumbersAsDigitsDistanceTest(int n) : base(n) { }

        public override bool Test(List<Generators.Core.RandomNumber> values) {
			double x, x2 = 0;
			List<string> numeros = new List<string>();
			List<int> digitos = new List<int>();

			int total = 0;
			int[] fo = new int[n+1];
			double[] fe = new double[n+1];

			if (values.Count == 0) return false;

            var numbers = values.Where(v => v != values[0])
                                .ToList();

            for (int i = 0; i < numbers.Count(); i++) {
				numeros.Add(numbers[i].Uniform.ToString("0.###############"));
			}

			for (int i = 0; i < numeros.Count; i++) {
				var longitud = numeros [i].Length;

				for (int j = 0; j < longitud; j++) {
					// A zero value contributes a single 0, since its text is "0". Any other value
					// skips its first two characters.
					if (Double.Parse(numeros [i]) == 0) {
						digitos.Add(0);
					}
					else if (j <= 1) {}
					else {
						digitos.Add(int.Parse(numeros [i] [j].ToString()));
					}
				}
			}

			for (int i = 0; i < fo.Length; i++) {
				fo [i] = 0;
			}

			bool existe = false;
			for (int i = 0; i < digitos.Count; i++) {
				int cont = 0;
				// cont ends as the number of digits between digit i and its next repeat. A digit
				// with no later repeat is not tallied.
				for (int j = i + 1; j < digitos.Count; j++) {
					if (digitos [i] == digitos [j]) {
						existe = true;
						break;
					}
					cont++;
				}
				if (existe == true) {
					for (int j = 0; j < fo.Length; j++) {
						if (j == cont && j < n) {
							fo [j]++;
						}
						else {
							if (cont >= n) {
								fo [n]++;
								break;
							}
						}
					}
				}
				existe = false;
			}

			for (int i = 0; i < fo.Length; i++) {
				total += fo [i];
			}

			// Gap k has probability 0.1·0.9^k and the tail cell has 0.9^n. With total 100 and n=3
			// the expected counts are 10, 9, 8.1 and 72.9.
			for (int i = 0; i < fe.Length; i++) {
				if (i == n)
					fe [i] = (total * Math.Pow (.9, n));
				else
					fe [i] = (total * .1) * Math.Pow (0.9, i);
			}
			var mfo = new List<int> ();
			var mfe = new List<double> ();

			for (int i = 0; i < fe.Length; i++) {
				double maf = 0;
				int mso = 0;
				// A cell below 5 absorbs the cells after it until the combined value exceeds 5,
				// and i then jumps past them. Whatever is never merged is added to the last kept
				// cell below.
				if (fe [i] < 5) {
					for (int j = i + 1; j < fe.Length; j++) {
						maf += fe [j];
						mso += fo [j];
						if (maf + fe [i] > 5) {
							mfe.Add (maf+fe [i]);
							mfo.Add (mso+fo [i]);
							i = j;
							break;
						}
					}
				} else {
					mfe.Add (fe [i]);
					mfo.Add (fo [i]);
				}
			}
			if (mfe.Count > 0) {
				mfe [mfe.Count - 1] += fe.Sum() - mfe.Sum();
				mfo [mfo.Count - 1] += fo.Sum() - mfo.Sum();
			}
			for (int i = 0; i < mfo.Count; i++) {
				x2 += (Math.Pow(mfo [i] - mfe [i], 2))/mfe [i];
			}
			// When no Alphas5 row exists, the bound is 0, which a non-negative statistic never
			// beats.
			x = (Alphas5.FirstOrDefault(i => i[0] == mfo.Count - 1) ?? new double[2])[1];
			return (x2 < x);
		}

		public override string TestName {
			get { return "Prueba de la distancia con Numeros como Digitos"; }
		}
    }
}
