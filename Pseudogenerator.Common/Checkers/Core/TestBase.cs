/*
 * Base for the randomness checks: each subclass supplies a name and a pass/fail Test over
 * generated numbers, and the static tables hold the critical values those tests compare against.
 */
namespace Pseudogenerator.Common.Checkers.Core {
    using System.Collections.Generic;
    using Generators.Core;

    public abstract class TestBase {

        /// <summary>
        /// Each row pairs a significance level in percent with its two-sided standard normal
        /// critical value, so 5 maps to 1.96.
        /// </summary>
        public static float[][] Distribution = new[] {
            new[] {10f, 1.645f},
            new[] {8f, 1.751f},
            new[] {6f, 1.881f},
            new[] {5f, 1.96f},
            new[] {4f, 2.054f},
            new[] {3f, 2.17f},
            new[] {2f, 2.326f},
            new[] {1f, 2.576f}
        };

        /// <summary>
        /// Chi-square critical values at the 5% level, keyed by degrees of freedom. Above 30 only
        /// multiples of 10 up to 100 are listed, so other counts find no row.
        /// </summary>
        public static double[][] Alphas5 = new[] {
            new[] {1d, 3.8d},
            new[] {2d, 5.99},
            new[] {3d, 7.81},
            new[] {4d, 9.49},
            new[] {5d, 11.07},
            new[] {6d, 12.59},
            new[] {7d, 14.07},
            new[] {8d, 15.51},
            new[] {9d, 16.92},
            new[] {10d, 18.31},
            new[] {11d, 19.68},
            new[] {12d, 21.00},
            new[] {13d, 22.40},
            new[] {14d, 23.7},
            new[] {15d, 25.00},
            new[] {16d, 26.3},
            new[] {17d, 27.60},
            new[] {18d, 28.9},
            new[] {19d, 30.1},
            new[] {20d, 31.4},
            new[] {21d, 32.7},
            new[] {22d, 33.9},
            new[] {23d, 35.2},
            new[] {24d, 36.4},
            new[] {25d, 37.70},
            new[] {26d, 38.9},
            new[] {27d, 40.1},
            new[] {28d, 41.3},
            new[] {29d, 42.6},
            new[] {30d, 43.8},
            new[] {40d, 55.8},
            new[] {50d, 67.5},
            new[] {60d, 79.1},
            new[] {70d, 90.5},
            new[] {80d, 101.9},
            new[] {90d, 113.1},
            new[] {100d, 124.3},
        };

        /// <summary>
        /// Kolmogorov-Smirnov critical values at the 5% level, keyed by sample size. Above 20 only
        /// selected sizes are listed.
        /// </summary>
        public static double[][] Significado = new[] {

	        new[] {1d, .975},
            new[] {2d, .842},
			new[] {3d, .708},
			new[] {4d, .624},
			new[] {5d, .563},
			new[] {6d, .521},
			new[] {7d, .486},
			new[] {8d, .457},
			new[] {9d, .432},
			new[] {10d, .409},
			new[] {11d, .391},
			new[] {12d, .375},
			new[] {13d, .361},
			new[] {14d, .349},
			new[] {15d, .338},
			new[] {16d, .328},
			new[] {17d, .318},
			new[] {18d, .309},
			new[] {19d, .309},
			new[] {20d, .294},
			new[] {25d, .264},
			new[] {30d, .242},
			new[] {35d, .23},
			new[] {40d, .21},
			new[] {50d, .188},
			new[] {60d, .172},
			new[] {70d, .16},
			new[] {80d, .15},
			new[] {90d, .141},
			new[] {100d, .134},
        };

        public abstract string TestName { get; }

        public abstract bool Test(List<RandomNumber> values);

        /// <summary>
        /// Steps through the cell boundaries i/n until the value no longer exceeds one. A value on
        /// a boundary falls in the lower cell, anything up to 1/n gives 0, and 1 gives n-1. For
        /// example, with n=4 the value 0.3 exceeds 0.25 but not 0.5, so its index is 1.
        /// </summary>
        public static int GetSubintervalIndex(double value, int n) {
            var i = 1;
            for (i = 1; value > i * (1 / (double) n); i++) {}
            return i - 1;
        }
    }
}
