using System;
using System.Collections.Generic;
using System.Linq;
using Pseudogenerator.Common.Checkers;
using Pseudogenerator.Common.Checkers.Core;
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.Generators.Core;
using Xunit;

namespace Pseudogenerator.Tests
{
    public class CheckerTests
    {
        /// <summary>
        /// A full period of m = 32 values, the last being the seed 3 again.
        /// </summary>
        static List<RandomNumber> Period32()
        {
            return new MixedCongruential { a = 5, c = 7, m = 32, x0 = 3 }.GetFullList(); // k/32, each k once
        }

        static List<RandomNumber> Fibonacci10()
        {
            return new Fibonacci { m = 10, x0 = 1, x_1 = 2 }.GetFullList(); // .3 .4 .7 .1 .8 .9 .7 .6 .3 .9
        }

        static List<RandomNumber> Constant(int count)
        {
            return Enumerable.Range(0, count).Select(i => new RandomNumber(10) { Xn = 9 }).ToList(); // 0.9 each time
        }

        static List<RandomNumber> Values(uint m, params uint[] xs)
        {
            return xs.Select(x => new RandomNumber(m) { Xn = x }).ToList(); // the checkers that skip values[0] get a 0 first
        }

        public static IEnumerable<object[]> Cases()
        {
            yield return new object[] { new AverageTest(), Period32(), true };
            yield return new object[] { new AverageTest(), Constant(17), false };
            yield return new object[] { new FrequencyTest(5), Period32(), true };
            // 100 values, all in [0, 0.4): 62, 38, 0, 0, 0 against 20 each, chi = 164.4 > 11.07
            yield return new object[] { new FrequencyTest(5), Enumerable.Range(0, 101).Select(i => new RandomNumber(100) { Xn = (uint)(i % 40) }).ToList(), false };
            // 8 and 1 in two halves against 4.5 each: chi = 5.44 > 3.8, one degree of freedom
            yield return new object[] { new FrequencyTest(2), Values(4, 0, 1, 1, 1, 1, 1, 1, 1, 1, 3), false };
            // 19 values in tenths counted 6 3 2 2 2 1 1 1 1 0 against 1.9 each: chi = 13.1 < 16.92 (with 1 expected, 17.4)
            yield return new object[] { new FrequencyTest(10), Values(20, 0, 1, 1, 1, 1, 1, 1, 3, 3, 3, 5, 5, 7, 7, 9, 9, 11, 13, 15, 17), true };
            yield return new object[] { new KolmogorovSmirnovTest(), Fibonacci10(), true };
            yield return new object[] { new KolmogorovSmirnovTest(), Constant(17), false };
            // digits 123456789000123456789 99 00: gap 0 five times, gap 11 ten times; the 4.71 expected past 10 join
            // the class 4-10: chi = (5 - 5.16)^2/5.16 + (10 - 9.84)^2/9.84 = 0.007 < 3.8
            yield return new object[] { new NumbersAsDigitsDistanceTest(11), Values(10, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 9, 9, 0, 0), true };
            // 0.00001 gives 00001; then 1 22 33 44 55 66 77 89 0 123456789: ten gaps of 0, ten of 9 or more:
            // chi = (10 - 5.42)^2/5.42 + (10 - 14.58)^2/14.58 = 5.31 > 3.8, one degree of freedom
            yield return new object[] { new NumbersAsDigitsDistanceTest(5), new[] { new RandomNumber(10), new RandomNumber(100000) { Xn = 1 } }.Concat(Values(10, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 9, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9)).ToList(), false };
            // two recurring digits leave no class to judge
            yield return new object[] { new NumbersAsDigitsDistanceTest(5), Fibonacci10(), false };
            yield return new object[] { new NumbersAsDigitsDistanceTest(5), Constant(17), false };
            yield return new object[] { new NumbersAsRealsDistanceTest(5, 0.1, 0.8), Fibonacci10(), true };
            yield return new object[] { new NumbersAsRealsDistanceTest(5, 0.1, 0.8), Constant(17), false };
            // four gaps of 1 in [0, 0.5]: chi = (0 - 2)^2/2 + (4 - 2)^2/2 = 4 > 3.8, one degree of freedom
            yield return new object[] { new NumbersAsRealsDistanceTest(1, 0, 0.5), Values(10, 0, 2, 7, 2, 7, 2, 7, 2, 7, 2), false };
            yield return new object[] { new SeriesTest(), Period32(), true };
            yield return new object[] { new SeriesTest(), Constant(17), false };
            // every five-digit hand from 00000 to 99999 once: each kind comes in exactly its share, chi = 0
            yield return new object[] { new PokerTest(), Enumerable.Range(0, 100000).Select(k => new RandomNumber(200000) { Xn = (uint)(2 * k + 1) }).ToList(), true };
            // All 1000 hands are the same, so one class takes every count against much smaller
            // expectations.
            yield return new object[] { new PokerTest(), Constant(1000), false };
            // 15 hands all different, 25 one pair (12 of them 00567, each after 11234), 10 two pairs,
            // against 15.12, 25.2 and 9.68 (the rest joined): chi = 0.013 < 5.99
            var hands = Enumerable.Repeat(12345, 15).Concat(Enumerable.Repeat(new[] { 11234, 567 }, 12).SelectMany(h => h)).Concat(new[] { 11234 }).Concat(Enumerable.Repeat(11223, 10));
            // Uses the same odd-offset encoding as above, so each hand keeps its own five digits.
            yield return new object[] { new PokerTest(), hands.Select(k => new RandomNumber(200000) { Xn = (uint)(2 * k + 1) }).ToList(), true };
            // 20 values give (2*20 - 1)/3 = 13 runs expected, all in one class: 19 runs give chi = 2.77 < 9.49, one run gives 11.08
            yield return new object[] { new AboveAndBelowTheAverageRunsTest(), Values(10, Enumerable.Repeat(new uint[] { 2, 7 }, 10).SelectMany(x => x).ToArray()), true };
            yield return new object[] { new AboveAndBelowTheAverageRunsTest(), Constant(20), false };
            yield return new object[] { new UpAndDownRunsTest(), Period32(), true };
            // Seventeen marks of 1 form one run of 17, counted in the last of 9 classes.
            yield return new object[] { new UpAndDownRunsTest(), Constant(17), false };
            // runs of length k against (N - k + 3)/2^(k+1) = 1.5, 0.625: 1 2 1 gives chi = 0.39 < 3.84, 2 2 gives 4.53
            yield return new object[] { new UpAndDownRunsTest(), Values(10, 2, 7, 7, 2), true };
            yield return new object[] { new UpAndDownRunsTest(), Values(10, 2, 2, 7, 7), false };
        }

        /// <summary>
        /// Test returns true when the checker passes the sequence.
        /// </summary>
        [Theory]
        [MemberData(nameof(Cases))]
        public void CheckerPassesUniformAndFailsBadSequences(TestBase checker, List<RandomNumber> values, bool passes)
        {
            Assert.Equal(passes, checker.Test(values));
        }

        /// <summary>
        /// The three constructors that take a subinterval count share the messages for 0 and for a
        /// count outside the table.
        /// </summary>
        [Theory]
        [InlineData(0, "El numero de subintervalos 'n' no puede ser 0.")]
        [InlineData(35, "El numero de subintervalos 'n' es invalido.")]
        public void SubintervalCountMustBeInTheTable(int n, string message)
        {
            Assert.Equal(message, Assert.Throws<Exception>(() => new FrequencyTest(n)).Message);
            Assert.Equal(message, Assert.Throws<Exception>(() => new NumbersAsDigitsDistanceTest(n)).Message);
            Assert.Equal(message, Assert.Throws<Exception>(() => new NumbersAsRealsDistanceTest(n, 0.1, 0.8)).Message);
        }

        /// <summary>
        /// PokerTest and UpAndDownRunsTest pass only when their statistic is below the table value.
        /// A chi-square sum is never negative, so a -1 answer makes those checks fail.
        /// </summary>
        [Fact]
        public void Chi2AnswersMinusOneOutsideItsTable()
        {
            // The comparison is exact, so the table must return this very double.
            Assert.Equal(9.4877, Chi2.getchi2().ObtenerChi(0.05, 4));
            Assert.Equal(-1, Chi2.getchi2().ObtenerChi(0.05, 30));
            Assert.Equal(-1, Chi2.getchi2().ObtenerChi(0.03, 4));
        }
    }
}
