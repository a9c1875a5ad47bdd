/*
 * Exposes the x0, x_1 and m fields of a Fibonacci generator for binding, writing each value
 * straight into the model held by ModeloActual and raising a change notification for it. Assigning
 * ModeloActual does not store the given object. It copies its three values into the existing model
 * through these setters and then runs ClearCommand. CanRun, Errors and AddPreload read the same
 * model, so they always see the latest edits.
 */
using System.Collections.Generic;
using System.Linq;
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.ViewModels.Core;

namespace Pseudogenerator.Common.ViewModels
{
    public class FibonacciViewModel : WorkSpaceViewModel<Fibonacci>
    {
        private Fibonacci _ModeloActual;

        public FibonacciViewModel()
        {
            // Goes through the ModeloActual setter, which copies the default values into the
            // lazily created model and runs ClearCommand.
            this.ModeloActual = new Fibonacci();
        }

        #region Propiedades
        public uint m
        {
            get
            {
                return this.ModeloActual.m;
            }
            set
            {
                // Writing back an equal value returns here, so it raises no notification and
                // causes no refresh.
                if (this.ModeloActual.m == value) return;
                this.ModeloActual.m = value;
                this.OnPropertyChanged("m");
                this.RefreshGUI();
            }
        }
        public uint x0
        {
            get
            {
                return this.ModeloActual.x0;
            }
            set
            {
                if (this.ModeloActual.x0 == value) return;
                this.ModeloActual.x0 = value;
                this.OnPropertyChanged("x0");
                this.RefreshGUI();
            }
        }
        public uint x_1
        {
            get
            {
                return this.ModeloActual.x_1;
            }
            set
            {
                if (this.ModeloActual.x_1 == value) return;
                this.ModeloActual.x_1 = value;
                // Unlike m and x0, a change to x_1 raises only its own notification and does not
                // call RefreshGUI.
                this.OnPropertyChanged("x_1");
            }
        }

        public override bool CanRun
        {
            get { return this.ModeloActual.CanGenerateNext && !this.InWorkProgress; }
        }

        public override Fibonacci ModeloActual
        {
            get
            {
                // Creating the model on first read means the property setters can use it even
                // before anything has been assigned.
                if (this._ModeloActual == null)
                    this._ModeloActual = new Fibonacci();
                return this._ModeloActual;
            }
            set
            {
                // Null leaves the current values in place. Otherwise the setters below copy x0, m
                // and x_1 in that order, each raising its own notification, and ClearCommand then
                // runs.
                if (value == null) return;
                this.x0 = value.x0;
                this.m = value.m;
                this.x_1 = value.x_1;
                this.ClearCommand.Execute(null);
            }
        }

        public override string Title
        {
            get { return "Fibonacci"; }
        }
        #endregion

        #region Implementación de Abstractos
        public override IEnumerable<string> Errors
        {
            get
            {
                // For an unsigned m this is true only when m is 0.
                if (this.m <= 0)
                {
                    yield return "'m' debe ser mayor que 0";
                }
            }
        }
        public override IEnumerable<string> Recommendations { get { return new List<string>(); } }

        protected override void AddPreload()
        {
            // Adds the current x0, x_1 and m as a preload only when no stored entry has all three
            // values equal, so a repeated combination is not added twice.
            var find = this.Preloads.FirstOrDefault(i =>
                                                                                       i.x0 == this.x0 &&
                                                                                       i.x_1 == this.x_1 &&
                                                                                       i.m == this.m);
            if (find == null) this.Preloads.Add(new Fibonacci() { x0 = this.x0, x_1 = this.x_1, m = this.m });
        }
        #endregion
    }
}
