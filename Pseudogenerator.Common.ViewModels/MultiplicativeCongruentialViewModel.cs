/*
 * Drives a multiplicative congruential generator, using the a, x0 and m values of the base
 * congruential view model. It also offers a derived value t tied to a by a = 8t + 3 or a = 8t − 3.
 * The private AddFirst flag selects the sign, First and Last show it as "+" or "-", and
 * InvertModeCommand flips it. Reading or writing t converts through a using whichever sign is
 * currently chosen. Errors and Recommendations check the same model that ModeloActual holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.ViewModels.Core;

namespace Pseudogenerator.Common.ViewModels
{
    public class MultiplicativeCongruentialViewModel : CongruentialViewModel<MultiplicativeCongruential>
    {
        private MultiplicativeCongruential _ModeloActual;
        /// <summary>
        /// Starts as false, so a = 8t − 3 and First shows "-" until the mode is inverted.
        /// </summary>
        private bool AddFirst;

        public MultiplicativeCongruentialViewModel()
        {
            this.ModeloActual = new MultiplicativeCongruential();
        }

        #region Propiedades
        public string First { get { return this.AddFirst ? "+" : "-"; } }
        public string Last { get { return this.AddFirst ? "-" : "+"; } }
        public ICommand InvertModeCommand
        {
            get
            {
                // A new command is built on every read. Inverting leaves a unchanged and only
                // changes how t is derived from it, which is why t is notified along with the sign
                // labels.
                return new RelayCommand("Invertir signo", x =>
                {
                    this.AddFirst = !this.AddFirst;
                    this.OnPropertyChanged("First");
                    this.OnPropertyChanged("Last");
                    this.OnPropertyChanged("t");
                    this.OnPropertyChanged("a");
                });
            }
        }
        public float t
        {
            get
            {
                // For a = 13, AddFirst true gives (13 − 3) / 8 = 1.25, and false gives (13 + 3) /
                // 8 = 2.
                return (a - 3f * (this.AddFirst ? 1 : -1)) / 8f;
            }
            set
            {
                // For t = 2 with AddFirst false, a becomes 16 − 3 = 13. The cast drops any
                // fraction, so t = 1.3 gives about 7.4 and a becomes 7.
                this.a = (uint)(8 * value + 3 * (this.AddFirst ? 1 : -1));
            }
        }

        public override string Title
        {
            get { return "Congruencial multiplicativo"; }
        }
        #endregion

        #region Implementacion de abstractos
        protected override void AddPreload()
        {
            var find = this.Preloads.FirstOrDefault(i =>
                i.a == this.a &&
                i.x0 == this.x0 &&
                i.m == this.m);
            if (find == null) this.Preloads.Add(new MultiplicativeCongruential() { a = this.a, x0 = this.x0, m = this.m });
        }

        #region IDataErrorInfo Members
        public override IEnumerable<string> Errors
        {
            get
            {
                // Yields when a is not positive. Unlike the mixed generator, there is no increment
                // to check.
                if (this.ModeloActual.a <= 0)
                {
                    yield return "Los parametros deben ser mayor que 0";
                }
                // The modulus must exceed both x0 and a.
                if (ModeloActual.m <= ModeloActual.x0 ||
                    ModeloActual.m <= ModeloActual.a)
                {
                    yield return "El Modulo ('m') debe ser mayor que los demas parametros";
                }
            }
        }
        public override IEnumerable<string> Recommendations
        {
            get
            {
                // The hint appears when the shared helper reports that x0 and m are not relatively
                // prime.
                if (!WorkSpaceViewModel.SonPrimosRelativos(ModeloActual.x0, ModeloActual.m))
                    yield return "Se recomienda que 'Xo' sea relativamente primo a m.";
                // Checks the text of t for either decimal separator, so the test works whatever
                // the culture formats. For example, t = 1.25 gives the hint and t = 2 does not.
                if (t.ToString().Contains(",") || t.ToString().Contains("."))
                {
                    yield return "Se recomienda que 't' sea un número entero.";
                }
            }
        }
        public override MultiplicativeCongruential ModeloActual
        {
            get
            {
                if (this._ModeloActual == null)
                    this._ModeloActual = new MultiplicativeCongruential();
                return this._ModeloActual;
            }
            set
            {
                // Null is ignored. Otherwise a, x0 and m are copied through their setters,
                // AddFirst keeps its current value, and ClearCommand runs afterwards.
                if (value == null) return;
                this.a = value.a;
                this.x0 = value.x0;
                this.m = value.m;
                this.ClearCommand.Execute(null);
            }
        }
        #endregion
        #endregion
    }
}
