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

        public static IEnumerable<object[]> Cases()
        {
            yield return new object[] { new AverageTest(), Period32(), true };
            yield return new object[] { new AverageTest(), Constant(17), false };
            yield return new object[] { new FrequencyTest(5), Period32(), true };
            // 100 values, all in [0, 0.4): 62, 38, 0, 0, 0 against 20 each, chi = 164.4 > 11.07
            yield return new object[] { new FrequencyTest(5), Enumerable.Range(0, 101).Select(i => new RandomNumber(100) { Xn = (uint)(i % 40) }).ToList(), false };
            yield return new object[] { new KolmogorovSmirnovTest(), Fibonacci10(), true };
            yield return new object[] { new KolmogorovSmirnovTest(), Constant(17), false };
            yield return new object[] { new NumbersAsDigitsDistanceTest(5), Fibonacci10(), true };
            yield return new object[] { new NumbersAsDigitsDistanceTest(5), Constant(17), false };
            yield return new object[] { new NumbersAsRealsDistanceTest(5, 0.1, 0.8), Fibonacci10(), true };
            yield return new object[] { new NumbersAsRealsDistanceTest(5, 0.1, 0.8), Constant(17), false };
            yield return new object[] { new SeriesTest(), Period32(), true };
            yield return new object[] { new SeriesTest(), Constant(17), false };
            // every five-digit hand from 10000 to 99999 once: each kind comes in exactly its share, chi = 0
            yield return new object[] { new PokerTest(), Enumerable.Range(10000, 90000).Select(k => new RandomNumber(200000) { Xn = (uint)(2 * k + 1) }).ToList(), true };
            yield return new object[] { new PokerTest(), Constant(1000), false };
            yield return new object[] { new AboveAndBelowTheAverageRunsTest(), Constant(17), false };
            yield return new object[] { new UpAndDownRunsTest(), Period32(), true };
            yield return new object[] { new UpAndDownRunsTest(), Constant(17), false };
        }

        [Theory]
        [MemberData(nameof(Cases))]
        public void CheckerPassesUniformAndFailsBadSequences(TestBase checker, List<RandomNumber> values, bool passes)
        {
            Assert.Equal(passes, checker.Test(values));
        }

        [Theory]
        [InlineData(0, "El numero de subintervalos 'n' no puede ser 0.")]
        [InlineData(31, "El numero de subintervalos 'n' es invalido.")]
        public void SubintervalCountMustBeInTheTable(int n, string message)
        {
            Assert.Equal(message, Assert.Throws<Exception>(() => new FrequencyTest(n)).Message);
            Assert.Equal(message, Assert.Throws<Exception>(() => new NumbersAsDigitsDistanceTest(n)).Message);
            Assert.Equal(message, Assert.Throws<Exception>(() => new NumbersAsRealsDistanceTest(n, 0.1, 0.8)).Message);
        }

        [Fact]
        public void Chi2AnswersMinusOneOutsideItsTable()
        {
            Assert.Equal(9.4877, Chi2.getchi2().ObtenerChi(0.05, 4));
            Assert.Equal(-1, Chi2.getchi2().ObtenerChi(0.05, 30));
            Assert.Equal(-1, Chi2.getchi2().ObtenerChi(0.03, 4));
        }
    }
}
