/*
 * Drives each generator and the text importer through its view model. Every test sets parameters,
 * runs the workspace and compares the produced Xn values with sequences traced by hand. Later
 * tests read the checker verdicts, restore a run from Preloads, clear results, and check the
 * validation errors and the recommendation messages. Run polls InWorkProgress, so results are read
 * only after the command reports the work done.
 */
using System.Linq;
using System.Threading;
using Pseudogenerator.Common.ViewModels;
using Pseudogenerator.Common.ViewModels.Core;
using Xunit;

namespace Pseudogenerator.Tests
{
    // Each workspace is taken from MainViewModel by its Title and run as the window does it.
    // Expected values are worked out from each generator's formula.
    public class WorkSpaceTests
    {
        /// <summary>
        /// A new MainViewModel per call keeps workspaces from sharing state between tests; Single
        /// throws if no workspace or more than one has the title.
        /// </summary>
        static T WorkSpace<T>(string title) where T : WorkSpaceViewModel
        {
            return (T)new MainViewModel().WorkSpaces.Single(w => w.Title == title);
        }

        /// <summary>
        /// The loop sleeps 5 ms at a time with no timeout, so a run that never clears
        /// InWorkProgress hangs the test; only Xn is returned, and Uniform is read from Results.
        /// </summary>
        static uint[] Run(WorkSpaceViewModel workSpace)
        {
            workSpace.RunCommand.Execute(null);
            while (workSpace.InWorkProgress) Thread.Sleep(5);
            return workSpace.Results.Select(r => r.Xn).ToArray();
        }

        [Fact]
        public void MixedCongruentialRunsItsWholePeriod()
        {
            var workSpace = WorkSpace<MixedCongruentialViewModel>("Congruencial mixto");
            workSpace.a = 5; workSpace.c = 7; workSpace.m = 32; workSpace.x0 = 3;

            // X(n+1) = (5 X(n) + 7) mod 32 from 3: full period of 32, then 3 again
            var xs = Run(workSpace);
            // The 33rd value is the seed again, so the run includes the value that closes the
            // cycle: 5*3+7 = 22, 5*22+7 = 117 mod 32 = 21, 5*21+7 = 112 mod 32 = 16.
            Assert.Equal(33, xs.Length);
            Assert.Equal(new uint[] { 3, 22, 21, 16 }, xs.Take(4));
            // Sorting the first 32 and comparing them with 0..31 shows that each residue appears
            // exactly once.
            Assert.Equal(Enumerable.Range(0, 32).Select(i => (uint)i), xs.Take(32).OrderBy(x => x));
            Assert.Equal(3u, xs[32]);
            // Uniform is Xn over m: 3/32 = 0.09375.
            Assert.Equal(3 / 32d, workSpace.Results[32].Uniform);

            // a X(n) passes 2^32: 99999 * 70000 + 1 = 6999930001, mod 100000 = 30001, and back
            workSpace.a = 99999; workSpace.c = 1; workSpace.m = 100000; workSpace.x0 = 70000;
            // The expected 30001 holds only if the product is not wrapped at 32 bits; the next
            // step, 99999*30001+1 = 3000070000, ends at 70000.
            Assert.Equal(new uint[] { 70000, 30001, 70000 }, Run(workSpace));
        }

        [Fact]
        public void MultiplicativeCongruentialTakesAFromTAndInvertsTheSign()
        {
            var workSpace = WorkSpace<MultiplicativeCongruentialViewModel>("Congruencial multiplicativo");
            workSpace.t = 2; workSpace.m = 32; workSpace.x0 = 3;

            // a = 8t - 3 = 13; X(n+1) = 13 X(n) mod 32
            Assert.Equal(13u, workSpace.a);
            // 13*3 = 39 mod 32 = 7, 13*7 = 91 mod 32 = 27, 13*27 = 351 mod 32 = 31: eight values
            // before 3 recurs.
            Assert.Equal(new uint[] { 3, 7, 27, 31, 19, 23, 11, 15, 3 }, Run(workSpace));

            // Switching the mode keeps a and recomputes t under the other formula, (13 - 3)/8 =
            // 1.25; setting t again then gives a = 8*2 + 3 = 19.
            workSpace.InvertModeCommand.Execute(null);
            Assert.Equal(1.25f, workSpace.t); // a stays 13 = 8t + 3
            workSpace.t = 2;
            Assert.Equal(19u, workSpace.a);
            Assert.Equal(new uint[] { 3, 25, 27, 1, 19, 9, 11, 17, 3 }, Run(workSpace));

            // a = 8t - 3 = 100005 = m - 1: X(n+1) = m - X(n), with a X(n) past 2^32
            workSpace.InvertModeCommand.Execute(null);
            // The mode is switched back before t is set, so t = 12501 is read under 8t - 3.
            workSpace.t = 12501; workSpace.m = 100006; workSpace.x0 = 70001;
            Assert.Equal(new uint[] { 70001, 30005, 70001 }, Run(workSpace));
        }

        [Fact]
        public void CuadraticCongruentialFollowsItsFormula()
        {
            var workSpace = WorkSpace<CuadraticCongruentialViewModel>("Congruencial cuadratico");
            workSpace.a = 5; workSpace.c = 3; workSpace.d = 2; workSpace.m = 16; workSpace.x0 = 1;

            // X(n+1) = (2 X(n)^2 + 5 X(n) + 3) mod 16
            Assert.Equal(new uint[] { 1, 10, 13, 6, 9, 2, 5, 14, 1 }, Run(workSpace));

            // X(n+1) = (X(n)^2 + X(n) + 1) mod 100000 from 70000, squares past 2^32
            workSpace.a = 1; workSpace.c = 1; workSpace.d = 1; workSpace.m = 100000; workSpace.x0 = 70000;
            // 70000^2 + 70000 + 1 = 4900070001 mod 100000 = 70001; only the first four values are
            // checked.
            Assert.Equal(new uint[] { 70000, 70001, 10003, 70013 }, Run(workSpace).Take(4));
        }

        [Fact]
        public void FibonacciAddsTheTwoLastValues()
        {
            var workSpace = WorkSpace<FibonacciViewModel>("Fibonacci");
            workSpace.m = 10; workSpace.x0 = 1; workSpace.x_1 = 2;

            // The seeds are not in the output; each value adds the two before it mod 10: 1+2 = 3,
            // 3+1 = 4, 7+6 = 13 gives 3.
            Assert.Equal(new uint[] { 3, 4, 7, 1, 8, 9, 7, 6, 3, 9 }, Run(workSpace));
        }

        [Fact]
        public void GreenExtendsTheFibonacciSeeds()
        {
            var workSpace = WorkSpace<GreenViewModel>("Green");
            workSpace.k = 16; workSpace.m = 26;

            // seeds F(2)..F(27) mod 26; X(26+i) = (X(26+i-16) + X(i)) mod 26, for i = 0..26
            Assert.Equal(new uint[] { 15, 1, 16, 17, 7, 24, 5, 3, 8, 11, 19, 4, 23, 1, 24, 25, 25, 22, 21, 17, 12, 3, 15, 18, 7, 25, 8 }, Run(workSpace));
        }

        [Fact]
        public void MitchellMooreLagsTwentyFiveAndN()
        {
            var workSpace = WorkSpace<MitchellMooreViewModel>("Mitchell y Moore");
            workSpace.n = 56; workSpace.m = 56;

            // seeds F(2)..F(57) mod 56; X(56+i) = (X(56+i-25) + X(i)) mod 56
            var xs = Run(workSpace);
            Assert.Equal(56, xs.Length);
            Assert.Equal(new uint[] { 51, 17, 12 }, xs.Take(3));
            Assert.Equal(new uint[] { 34, 35, 13 }, xs.Skip(53));

            // m = 100: X(56+25) = (X(56) + X(25)) mod 100 = (51 + 26) mod 100, then 17 + 11 and 12 + 37
            workSpace.m = 100;
            Assert.Equal(new uint[] { 77, 28, 49 }, Run(workSpace).Skip(25).Take(3));
        }

        [Fact]
        public void MixedAddsGreenAndMitchellMoore()
        {
            var workSpace = WorkSpace<MixedViewModel>("Mixto");
            workSpace.k = 16; workSpace.m = 56; workSpace.n = 56;

            // Green(16, 56) 49, 7, 0 plus Mitchell y Moore(56, 56) 51, 17, 12, mod 56
            var xs = Run(workSpace);
            // Adding the two generators' values term by term: 49+51 = 100 mod 56 = 44, 7+17 = 24,
            // 0+12 = 12.
            Assert.Equal(56, xs.Length);
            Assert.Equal(new uint[] { 44, 24, 12 }, xs.Take(3));
        }

        [Fact]
        public void TwoSetsMixPicksGreenValuesByIndex()
        {
            var workSpace = WorkSpace<TwoSetsMixViewModel>("Mezclas 1");
            workSpace.k = 17; workSpace.m = 20;

            // Green(17, 20) = 6, 10, 16, 6, 2, 8, 10, 18, 8, ...; X(i) = G[(int)(17 G(i) / 20)]
            var xs = Run(workSpace);
            Assert.Equal(20, xs.Length);
            // G(0) = 6: 102/20 = 5.1, index 5, G[5] = 8; G(1) = 10: 170/20 = 8.5, index 8, G[8] =
            // 8.
            Assert.Equal(new uint[] { 8, 8, 14, 8, 10 }, xs.Take(5));
        }

        [Fact]
        public void OneSetMixPicksGreenValuesByIndex()
        {
            var workSpace = WorkSpace<OneSetMixViewModel>("Mezclas 2");
            workSpace.k = 17; workSpace.m = 30;

            // Green(17, 30) = 11, 29, 10, 9, 19, 28, 17, ...; X(i) = G[(int)(17 G(i) / 30)]
            var xs = Run(workSpace);
            Assert.Equal(30, xs.Length);
            // G(0) = 11: 187/30 = 6.2, G[6] = 17; G(2) = 10: 170/30 = 5.7, G[5] = 28; G(3) = 9:
            // 153/30 = 5.1, again 28.
            Assert.Equal(new uint[] { 17, 23, 28, 28, 19 }, xs.Take(5));
        }

        [Fact]
        public void ImporterReadsOneNumberALineAndSkipsTheRest()
        {
            var workSpace = WorkSpace<ImporterViewModel>("Importador de texto");
            workSpace.x0 = "0.57\n0.25\nabc\n0.125\n3";

            // Each number keeps the digits after its point as Xn and its own value as Uniform, so
            // 0.125 becomes 125 over 1000; "abc" yields nothing and "3" has Uniform 3.
            Assert.Equal(new uint[] { 57, 25, 125, 3 }, Run(workSpace));
            Assert.Equal(new[] { 0.57, 0.25, 0.125, 3 }, workSpace.Results.Select(r => r.Uniform));

            // 1E-05 is still a decimal; past nine decimals the value is rounded to nine
            workSpace.x0 = "0.00001\n0.1234567891";
            Assert.Equal(new uint[] { 1, 123456789 }, Run(workSpace));
            Assert.Equal(new[] { 0.00001, 0.123456789 }, workSpace.Results.Select(r => r.Uniform));
        }

        [Fact]
        public void TestsJudgeTheResults()
        {
            var workSpace = WorkSpace<MixedCongruentialViewModel>("Congruencial mixto");
            workSpace.a = 5; workSpace.c = 7; workSpace.m = 32; workSpace.x0 = 3;
            // The assertion compares a sequence, so it fixes both the names of the checkers and
            // the order of their entries.
            Run(workSpace);

            // 32 values k/32, each k once: the mean passes, Kolmogorov-Smirnov takes the row for 35 (D = 1/32 < 0.23),
            // Poker keeps two classes, 16 hands all different against 9.98 (chi = 5.2 > 3.84, one degree of freedom),
            // and the runs above and below the average take at most 20 values
            Assert.Equal(new[]
            {
                "Prueba de los promedios: True",
                "Prueba de las frecuencias: True",
                "Prueba de Kolmogorov-Smirnov: True",
                "Prueba de la distancia con Numeros como Digitos: False",
                "Prueba de la distancia con Numeros como Reales: True",
                "Prueba de series: True",
                "Prueba de Poker: False",
                "Prueba de las corridas arriba y abajo del promedio: False",
                "Prueba de las corridas arriba y abajo: True"
            }, workSpace.Tests.Select(t => t.Key + ": " + t.Value));
        }

        [Fact]
        public void PreloadsBringBackARunAndClearEmptiesResults()
        {
            var workSpace = WorkSpace<FibonacciViewModel>("Fibonacci");
            workSpace.m = 10; workSpace.x0 = 1; workSpace.x_1 = 2;
            Run(workSpace);
            workSpace.m = 7; workSpace.x0 = 3; workSpace.x_1 = 5;

            // After one run Preloads holds a single entry; selecting it restores that run's m, x0
            // and x_1 and empties Results before any new run.
            workSpace.ModeloActual = Assert.Single(workSpace.Preloads);
            Assert.Equal(new uint[] { 10, 1, 2 }, new[] { workSpace.m, workSpace.x0, workSpace.x_1 });
            Assert.Empty(workSpace.Results);

            Assert.Equal(10, Run(workSpace).Length);
            workSpace.ClearCommand.Execute(null);
            Assert.Empty(workSpace.Results);
        }

        [Fact]
        public void RunGateShowsTheMistake()
        {
            var mixed = WorkSpace<MixedCongruentialViewModel>("Congruencial mixto");
            mixed.a = 5; mixed.c = 7; mixed.m = 32; mixed.x0 = 40;
            // x0 = 40 is larger than m = 32, which yields exactly one message and blocks running.
            Assert.Equal(new[] { "El Modulo ('m') debe ser mayor que los demas parametros" }, mixed.Errors);
            Assert.False(mixed.CanRun);

            var mix = WorkSpace<TwoSetsMixViewModel>("Mezclas 1");
            mix.k = 16; mix.m = 20;
            // k = 16 is rejected, as the message asks for more than 16.
            Assert.Equal(new[] { "'k' debe ser mayor que 16" }, mix.Errors);
            Assert.False(mix.CanRun);

            var importer = WorkSpace<ImporterViewModel>("Importador de texto");
            // A fresh importer has no source text, so it starts with this error and cannot run.
            Assert.Equal(new[] { "Debe establecer el texto de origen de importacion 'x0'" }, importer.Errors);
            Assert.False(importer.CanRun);
        }

        [Fact]
        public void RecommendationsFollowTheirRules()
        {
            // The recommendations are matched against these texts exactly, so any change in
            // wording breaks the asserts.
            const string Xo = "Se recomienda que 'Xo' sea relativamente primo a m.";
            const string D = "Se recomienda que 'd' sea multiplo de todos los factores primos impares de 'm'.";
            const string A = "Se recomienda que 'a-1' sea multiplo de todos los factores primos impares de 'm'.";

            var multiplicative = WorkSpace<MultiplicativeCongruentialViewModel>("Congruencial multiplicativo");
            multiplicative.t = 2; multiplicative.m = 32; multiplicative.x0 = 7;
            Assert.DoesNotContain(Xo, multiplicative.Recommendations);
            multiplicative.x0 = 4;
            // 7 shares no factor with 32, while 4 shares 2, so only 4 adds the message.
            Assert.Contains(Xo, multiplicative.Recommendations);

            // m = 9 has the odd prime factor 3: d = 2 and a - 1 = 4 are not multiples of it, d = 3 is
            var cuadratic = WorkSpace<CuadraticCongruentialViewModel>("Congruencial cuadratico");
            cuadratic.a = 5; cuadratic.c = 1; cuadratic.d = 2; cuadratic.m = 9;
            Assert.Contains(D, cuadratic.Recommendations);
            Assert.Contains(A, cuadratic.Recommendations);
            cuadratic.d = 3;
            Assert.DoesNotContain(D, cuadratic.Recommendations);
            cuadratic.m = 16; // no odd prime factor
            Assert.DoesNotContain(A, cuadratic.Recommendations);
            cuadratic.m = 7; // 7 is its own odd prime factor
            Assert.Contains(D, cuadratic.Recommendations);
            cuadratic.m = 45; cuadratic.d = 15; // 15 holds 3 and 5, though not 9
            Assert.DoesNotContain(D, cuadratic.Recommendations);
        }
    }
}
