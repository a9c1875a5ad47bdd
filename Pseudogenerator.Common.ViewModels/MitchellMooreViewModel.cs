/*
 * Exposes a Mitchell–Moore generator's parameters m and n to a bound view. Each property writes
 * through to the model and notifies only on real changes. Errors validates the current values on
 * each read. AddPreload keeps a list of distinct (n, m) pairs in the base class's Preloads.
 */
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.ViewModels.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pseudogenerator.Common.ViewModels
{
    public class MitchellMooreViewModel : WorkSpaceViewModel<MitchellMoore>
    {
        /// <summary>
        /// Created lazily by the ModeloActual getter and never replaced by the setter, so the same
        /// instance backs m and n throughout.
        /// </summary>
        MitchellMoore _ModeloActual;

        public MitchellMooreViewModel()
        {
            ModeloActual = new MitchellMoore();
        }

        public UInt32 m
        {
            get { return ModeloActual.m; }
            set
            {
                // Equal values return early, so no notification or GUI refresh fires when nothing
                // changed.
                if (ModeloActual.m == value)
                    return;
                ModeloActual.m = value;
                base.OnPropertyChanged("m");
                this.RefreshGUI();
            }
        }

        public UInt32 n
        {
            get { return ModeloActual.n; }
            set
            {
                if (ModeloActual.n == value)
                    return;
                ModeloActual.n = value;
                base.OnPropertyChanged("n");
                this.RefreshGUI();
            }
        }

        public override string Title
        {
            get { return "Mitchell y Moore"; }
        }

        public override bool CanRun
        {
            get { return !InWorkProgress && ModeloActual.CanGenerateNext; }
        }

        public override MitchellMoore ModeloActual
        {
            get
            {
                if (_ModeloActual == null)
                    _ModeloActual = new MitchellMoore();
                return _ModeloActual;
            }
            set
            {
                // A null model is ignored. Otherwise m and then n are copied through the
                // properties, so both raise notifications, and then the clear command runs.
                if (value == null)
                    return;
                this.m = value.m;
                this.n = value.n;
                ClearCommand.Execute(null);
            }
        }

        public override IEnumerable<string> Errors
        {
            get
            {
                // The check rejects only values below 54. For example, n=53 is flagged and n=54
                // passes.
                if (n < 54)
                    yield return "'n' debe ser mayor que 54";
                // Any odd m is flagged. For example, 7 % 2 is 1, while m=0 passes because 0 % 2 is
                // 0.
                if (m % 2 != 0)
                    yield return "'m' debe ser par";
            }
        }

        public override IEnumerable<string> Recommendations
        {
            get { return new List<string>(); }
        }

        protected override void AddPreload()
        {
            // Matches on both n and m, so a pair already in Preloads is not added twice.
            var preload = Preloads.FirstOrDefault(i => i.n == n && i.m == m);
            if (preload == null)
                Preloads.Add(new MitchellMoore() { n = this.n, m = this.m });
        }
    }
}
