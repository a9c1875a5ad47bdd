/*
 * Exposes the three parameters of a Mixed generator model to the view, validates them, and records
 * each distinct combination as a preload. Each parameter setter ignores unchanged values.
 * Otherwise it writes into the current model, raises a change notification and refreshes the GUI.
 * Assigning a whole model copies its parameters through those setters and then runs ClearCommand.
 */
using System.Collections.Generic;
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.ViewModels.Core;
using System.Linq;

namespace Pseudogenerator.Common.ViewModels {
    public class MixedViewModel : WorkSpaceViewModel<Mixed> {

        private Mixed _ModeloActual;

        public MixedViewModel() {
            // The getter creates the backing model lazily, so this copies a default model's
            // parameters into it and clears.
            ModeloActual = new Mixed();            
        }


        public uint m {
            get { return ModeloActual.m; }
            set {
                if (ModeloActual.m == value) return;
                ModeloActual.m = value;
                OnPropertyChanged("m");
                RefreshGUI();
            }
        }
        public uint n {
            get { return ModeloActual.n; }
            set {
                if (ModeloActual.n == value) return;
                ModeloActual.n = value;
                OnPropertyChanged("n");
                RefreshGUI();
            }
        }

        public uint k {
            get { return ModeloActual.k; }
            set {
                if (ModeloActual.k == value) return;
                ModeloActual.k = value;
                OnPropertyChanged("k");
                RefreshGUI();
            }
        }


        public override string Title {
            get {
                return "Mixto";
            }
        }

        public override bool CanRun {
            get {
                return !InWorkProgress && ModeloActual.CanGenerateNext;
            }
        }

        public override Mixed ModeloActual {
            get {return _ModeloActual ?? (_ModeloActual = new Mixed());}
            set {
                // A null model is ignored. Otherwise its values are copied into the existing
                // backing model, which is not replaced.
                if(value == null) return;
                m = value.m;
                n = value.n;
                k = value.k;
                ClearCommand.Execute(null);
            }
        }

        public override IEnumerable<string> Errors {
            get {
                // Yields each failing rule in turn; for example k = 10, m = 5, n = 60 yields only
                // the first two messages.
                if (k < 16) yield return "'k' debe ser mayor que 15";
                if (m < k) yield return "'m' debe ser mayor que 'k'";
                if (n < 54) yield return "'n' debe ser mayor que 54";
            }
        }

        public override IEnumerable<string> Recommendations {
            get { return new List<string>(); }
        }

        protected override void AddPreload() {
            // The current triple is added only when no preload with the same n, m and k exists, so
            // no combination is added twice here.
            var preload = Preloads.FirstOrDefault(i => i.n == n && i.m == m && i.k == k);
            if (preload == null) Preloads.Add(new Mixed { n = n, m = m, k = k });
        }
    }
}
