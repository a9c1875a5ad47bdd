/*
 * Redirects console output into a StringWriter, runs the example program's Main once with a
 * workspace title, parameter assignments and a command, then once with an unknown title, and
 * checks both exit codes and the printed lines. The finally block restores the original writer
 * even if an assertion inside fails.
 */
using System;
using System.IO;
using Xunit;

namespace Pseudogenerator.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void ConsoleRunsAWorkSpaceAndRefusesAnUnknownTitle()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Example.Program.Main(new[] { "Congruencial mixto", "a=5", "c=7", "m=32", "x0=3", "RunCommand" }));
                Assert.Equal(1, Example.Program.Main(new[] { "Nada" }));
            }
            finally
            {
                Console.SetOut(console);
            }
            // Splitting on Environment.NewLine keeps whole lines, so each expected row must match
            // exactly: "1\t22\t0.6875" is index 1, Xn 22 and 22/32.
            var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Contains("1\t22\t0.6875", lines);
            Assert.Contains("32\t3\t0.09375", lines);
            Assert.Contains("Prueba de los promedios: pasa", lines);
            Assert.Contains("Prueba de Kolmogorov-Smirnov: pasa", lines);
            Assert.Contains("Importador de texto", lines);
        }
    }
}
