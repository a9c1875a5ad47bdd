/*
 * Exposes a TwoSetsMix generator's parameters m and k to a bound view. It follows the same
 * write-through, notify-on-change pattern and uses the same strict bounds as the one-set variant.
 * CanRun requires the model's CanGenerateNext while no work is in progress. AddPreload adds the
 * current (k, m) pair to the base class's Preloads only if it is not already there.
 */
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.Generators.Core;
using Pseudogenerator.Common.ViewModels.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pseudogenerator.Common.ViewModels
{
    public class TwoSetsMixViewModel : WorkSpaceViewModel<TwoSetsMix>
    {
        /// <summary>
        /// Built lazily by the ModeloActual getter and kept for the view model's lifetime, since
        /// the setter only copies values into it.
        /// </summary>
        TwoSetsMix _ModeloActual;

        public TwoSetsMixViewModel()
        {
            ModeloActual = new TwoSetsMix();
        }

        public UInt32 m
        {
            get { return ModeloActual.m; }
            set
            {
                // Setting an equal value returns at once, so no notification or refresh happens.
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
            get { return !InWorkProgress && ModeloActual.CanGenerateNext; }
        }

        public override TwoSetsMix ModeloActual
        {
            get
            {
                if (_ModeloActual == null)
                    _ModeloActual = new TwoSetsMix();
                return _ModeloActual;
            }
            set
            {
                // Null is ignored. Otherwise m and then k are copied through the properties, so
                // bindings see both changes before ClearCommand runs.
                if (value == null)
                    return;
                this.m = value.m;
                this.k = value.k;
                ClearCommand.Execute(null);
            }
        }

        public override string Title
        {
            get { return "Mezclas 1"; }
        }

        public override IEnumerable<string> Errors
        {
            get
            {
                // Both comparisons are strict. k must be at least 17, and m must be above k; for
                // example, k=20 with m=20 yields the second message.
                if (k <= 16)
                    yield return "'k' debe ser mayor que 16";
                if (m <= k)
                    yield return "'m' debe ser mayor que 'k'";
            }
        }

        public override IEnumerable<string> Recommendations
        {
            // Returns a new, empty list on each read.
            get { return new List<string>(); }
        }

        protected override void AddPreload()
        {
            // Matches on both fields, so each (k, m) pair appears at most once in Preloads.
            var preload = Preloads.FirstOrDefault(i=> i.k == k && i.m == m);
            if (preload == null)
                Preloads.Add(new TwoSetsMix() { k = this.k, m = this.m });
        }
    }
}
