// Programa de consola que hace las veces de la ventana XAML (WPF, que no corre aqui):
// toma un espacio de trabajo de MainViewModel, fija sus propiedades, ejecuta sus comandos y muestra lo que la ventana mostraria.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Pseudogenerator.Common.ViewModels;

namespace Pseudogenerator.Example
{
    public static class Program
    {
        /// <summary>
        /// Returns 1 when the title is unknown or an argument names no known property or command,
        /// and 0 after printing the workspace state; arguments after the title are applied strictly
        /// left to right.
        /// </summary>
        public static int Main(string[] args)
        {
            var main = new MainViewModel();
            // The length check sits inside the predicate so that running with no arguments finds
            // no match and prints the usage and title list instead of throwing.
            var workSpace = main.WorkSpaces.FirstOrDefault(w => args.Length > 0 && w.Title == args[0]);
            if (workSpace == null)
            {
                Console.WriteLine("Uso: Pseudogenerator.Example \"<Titulo>\" [nombre=valor | Comando]... Titulos:");
                foreach (var w in main.WorkSpaces) Console.WriteLine(w.Title);
                return 1;
            }

            // The descriptor collection's name indexer returns null for an unknown name, which the
            // check below treats as an error.
            var properties = TypeDescriptor.GetProperties(workSpace);
            foreach (var arg in args.Skip(1))
            {
                var equals = arg.IndexOf('=');
                // For "x=5" the name is "x" and the value text is "5"; only the first '=' splits,
                // so any later '=' stay in the value.
                var property = properties[equals < 0 ? arg : arg.Substring(0, equals)];
                // A bare name without '=' is accepted only if it is an ICommand-typed property.
                if (property == null || (equals < 0 && !typeof(ICommand).IsAssignableFrom(property.PropertyType)))
                {
                    Console.WriteLine("Propiedad o comando desconocido: " + arg);
                    return 1;
                }
                // Without '=' the argument runs a command. With '=', ModeloActual is set to the
                // item at the given integer index of Preloads, and any other property gets the
                // text converted by its own type converter.
                if (equals < 0)
                {
                    var command = (ICommand)property.GetValue(workSpace);
                    // A command that cannot execute is reported, and processing continues with the
                    // next argument.
                    if (!command.CanExecute(null))
                    {
                        Console.WriteLine(arg + ": no se puede ejecutar");
                        continue;
                    }
                    // Polls InWorkProgress every 10 ms after Execute, so later arguments and the
                    // final output see the command's work finished.
                    command.Execute(null);
                    while (workSpace.InWorkProgress) Thread.Sleep(10);
                }
                else if (property.Name == "ModeloActual")
                    property.SetValue(workSpace, ((IList)properties["Preloads"].GetValue(workSpace))[int.Parse(arg.Substring(equals + 1), CultureInfo.InvariantCulture)]);
                else
                    property.SetValue(workSpace, property.Converter.ConvertFromInvariantString(arg.Substring(equals + 1)));
            }

            // Only value-type and string properties are printed, so command and collection
            // properties are skipped.
            foreach (PropertyDescriptor property in properties)
                if (property.PropertyType.IsValueType || property.PropertyType == typeof(string))
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} = {1}", property.Name, property.GetValue(workSpace)));
            foreach (var error in workSpace.Errors) Console.WriteLine("Error: " + error);
            foreach (var recommendation in workSpace.Recommendations) Console.WriteLine("Recomendacion: " + recommendation);
            // Each result is printed as one tab-separated line of n, Xn and Uniform.
            foreach (var result in workSpace.Results)
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", result.n, result.Xn, result.Uniform));
            foreach (var test in workSpace.Tests) Console.WriteLine(test.Key + (test.Value ? ": pasa" : ": no pasa"));
            // Preloads is read through its descriptor and listed last, after the tests.
            foreach (var preload in (IEnumerable)properties["Preloads"].GetValue(workSpace)) Console.WriteLine("Precarga: " + preload);
            return 0;
        }
    }
}
