/*
 * Adds the increment c to the a, x0 and m values of the base congruential view model for a mixed
 * congruential generator. Every setter writes into the model held by ModeloActual. Errors lists
 * the rule violations, and Recommendations lists advisory hints about the parameter choice. CanRun
 * applies its own checks on c and m before deferring to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pseudogenerator.Common.Generators;

namespace Pseudogenerator.Common.ViewModels
{
    public class MixedCongruentialViewModel : CongruentialViewModel<MixedCongruential>
    {
        private MixedCongruential _ModeloActual;

        public MixedCongruentialViewModel()
        {
            this.ModeloActual = new MixedCongruential();
        }

        public uint c
        {
            get
            {
                return this.ModeloActual.c;
            }
            set
            {
                if (this.ModeloActual.c == value) return;
                this.ModeloActual.c = value;
                this.OnPropertyChanged("c");
                this.RefreshGUI();
            }
        }

        public override string Title
        {
            get { return "Congruencial mixto"; }
        }

        public override bool CanRun
        {
            get
            {
                // For example, c = 5 and m = 16 pass here and leave the decision to the base.
                // Either c = 0 or m = 5 with c = 5 blocks running.
                return this.ModeloActual.c > 0 &&
                       this.ModeloActual.m > this.ModeloActual.c &&
                       base.CanRun;
            }
        }

        protected override void AddPreload()
        {
            var find = this.Preloads.FirstOrDefault(i => i.a == this.a && i.x0 == this.x0 && i.c == this.c && i.m == this.m);
            if (find == null) this.Preloads.Add(new MixedCongruential() { a = this.a, x0 = this.x0, c = this.c, m = this.m });
        }


        #region IDataErrorInfo Members
        public override IEnumerable<string> Errors
        {
            get
            {
                // Yields one message when a or c is not positive, even if both are.
                if (this.ModeloActual.a <= 0 || this.ModeloActual.c <= 0)
                {
                    yield return "Los parametros deben ser mayor que 0";
                }
                // The modulus has to exceed x0, a and c. For example, m = 10 with a = 10 yields
                // this message.
                if (ModeloActual.m <= ModeloActual.x0 ||
                    ModeloActual.m <= ModeloActual.a ||
                    ModeloActual.m <= ModeloActual.c)
                {
                    yield return "El Modulo ('m') debe ser mayor que los demas parametros";
                }
            }
        }

        public override IEnumerable<string> Recommendations
        {
            get
            {
                // With a = 0 or a = 1 the message also includes that value.
                if (this.ModeloActual.a == 0 || this.ModeloActual.a == 1)
                    yield return "El valor de a = " + this.ModeloActual.a + " produce una serie no aleatoria.";
                if (this.ModeloActual.a < this.ModeloActual.c)
                    yield return "Se recomienda que 'a' sea mayor que 'c'.";
                if (this.ModeloActual.a % 2 == 0)
                    yield return "Se recomienda que 'a' sea impar.";
                if (this.ModeloActual.a % 3 == 0 || this.ModeloActual.a % 5 == 0)
                    yield return "Se recomienda que 'a' no sea divisible por 3 o 5.";
                // For example, c = 13 gives 13 % 8 = 5 and no hint, while c = 7 gives 7 and
                // produces the hint.
                if (this.ModeloActual.c % 8 != 5)
                    yield return "Se recomienda que C mod 8 sea igual a 5.";
                // Counts the divisors of m by trial division from 1 to m, so the work grows
                // linearly with m. A count above two means m is not prime: m = 12 has 6 divisors
                // and gets the hint, m = 7 has 2 and does not, and m = 0 runs no iterations and
                // gets no hint.
                int divisorCount = 0;
                for (int i = 1; i <= this.ModeloActual.m; i++)
                    if (this.ModeloActual.m % i == 0)
                        divisorCount++;
                if (divisorCount > 2)
                    yield return "Se recomienda que m sea un numero primo.";

                // The limit is 2^32, which is 4294967296, and it is formatted as a double inside
                // the message.
                double max = Math.Pow(2, 32);
                if (this.ModeloActual.m > max)
                    yield return "Se recomienda que m sea menor que " + max + ".";
            }
        }
        #endregion

        #region Implementación de abstractos
        public override MixedCongruential ModeloActual
        {
            get
            {
                if (this._ModeloActual == null)
                    this._ModeloActual = new MixedCongruential();
                return this._ModeloActual;
            }
            set
            {
                if (value == null) return;
                // Copies a, x0, c and m in that order through their setters. Each one notifies and
                // refreshes. ClearCommand then runs, and the passed object itself is not kept.
                this.a = value.a;
                this.x0 = value.x0;
                this.c = value.c;
                this.m = value.m;
                this.ClearCommand.Execute(null);
            }
        }
        #endregion
    }
}
