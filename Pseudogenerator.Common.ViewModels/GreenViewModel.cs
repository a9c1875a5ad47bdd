/*
 * Exposes a Green generator's parameters k and m to a bound view. Each property reads and writes
 * straight through to the model returned by ModeloActual, and it raises change notification and
 * refreshes the GUI only when the value actually differs. Errors checks the current pair on every
 * read. AddPreload stores that pair in the base class's Preloads list unless an equal pair is
 * already there.
 */
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.ViewModels.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pseudogenerator.Common.ViewModels
{
    public class GreenViewModel : WorkSpaceViewModel<Green>
    {
        /// <summary>
        /// Backing store, created lazily by the ModeloActual getter. The setter never replaces it,
        /// so this view model keeps one model instance.
        /// </summary>
        Green _ModeloActual;

        public GreenViewModel()
        {
            // Goes through the ModeloActual setter, which copies the fresh model's k and m into
            // the lazily built instance and then runs ClearCommand.
            ModeloActual = new Green();
        }

        public UInt32 m
        {
            get { return ModeloActual.m; }
            set
            {
                // Returning early on an equal value means no notification or GUI refresh fires
                // when nothing changed.
                if (ModeloActual.m == value)
                    return;
                ModeloActual.m = value;
                base.OnPropertyChanged("m");
                this.RefreshGUI();
            }
        }

        public UInt32 k
        {
            get { return ModeloActual.k; }
            set
            {
                if (ModeloActual.k == value)
                    return;
                ModeloActual.k = value;
                base.OnPropertyChanged("k");
                this.RefreshGUI();
            }
        }

        public override bool CanRun
        {
            get { return ModeloActual.CanGenerateNext && !InWorkProgress; }
        }

        public override Generators.Green ModeloActual
        {
            get
            {
                if (_ModeloActual == null)
                    _ModeloActual = new Green();
                return _ModeloActual;
            }
            set
            {
                // A null assignment is ignored. Otherwise only the values are copied, k then m,
                // through the properties so bindings are notified; the passed object is not kept.
                if (value == null)
                    return;
                this.k = value.k;
                this.m = value.m;
                ClearCommand.Execute(null);
            }
        }


        public override string Title
        {
            get { return "Green"; }
        }
        
        public override IEnumerable<string> Errors
        {
            get
            {
                // The two checks are independent. With k=10 and m=5 both messages appear; with
                // k=16 and m=16 neither does, since m equal to k passes.
                if (k < 16)
                    yield return "'k' debe ser mayor que 15";
                if (m < k)
                    yield return "'m' debe ser mayor que 'k'";
            }
        }

        public override IEnumerable<string> Recommendations
        {
            get { return new List<string>(); }
        }

        protected override void AddPreload()
        {
            // Matches on both fields, so each (k, m) pair is stored once. If (16, 32) is present,
            // another call with k=16 and m=32 adds nothing.
            var preload = Preloads.FirstOrDefault(i=> i.k == k && i.m == m);
            if (preload == null)
                Preloads.Add(new Green() { k = this.k, m = this.m });
        }
    }
}
