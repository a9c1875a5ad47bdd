/*
 * Exposes the parameters of a quadratic congruential generator to a bound view. Each property
 * reads and writes the current model, skips unchanged values and raises its own change
 * notification. It then calls RefreshGUI so that Errors, Recommendations and CanRun are read
 * again. The generic base holds a, x0 and m, which all congruential models share, and the
 * quadratic view model adds c and d, the validation messages and the advisory checks. Assigning a
 * model copies its values into the view model's own instance and clears earlier results, and each
 * run saves a snapshot of the current parameters in Preloads.
 */
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.ViewModels.Core;
using System.Collections.Generic;
using System.Linq;

namespace Pseudogenerator.Common.ViewModels
{
    public abstract partial class CongruentialViewModel<Tg> : WorkSpaceViewModel<Tg>
        where Tg : Congruential
    {
        public uint a
        {
            get { return ModeloActual.a; }
            set
            {
                // The equality check stops repeated bindings from raising notifications and
                // running validation again when nothing changed.
                if (ModeloActual.a == value) return;
                ModeloActual.a = value;

                OnPropertyChanged();
                OnPropertyChanged("t");
                RefreshGUI();
            }
        }

        public uint x0
        {
            get { return ModeloActual.x0; }
            set
            {
                if (ModeloActual.x0 == value) return;
                ModeloActual.x0 = value;

                OnPropertyChanged();
                RefreshGUI();
            }
        }

        public uint m
        {
            get { return ModeloActual.m; }
            set
            {
                if (ModeloActual.m == value) return;
                ModeloActual.m = value;

                OnPropertyChanged();
                RefreshGUI();
            }
        }

    }

    public class CuadraticCongruentialViewModel : CongruentialViewModel<CuadraticCongruential>
    {
        private CuadraticCongruential _ModeloActual;

        public CuadraticCongruentialViewModel()
        {
            // The assigned instance is not kept: the ModeloActual setter copies its five values
            // into the lazily created _ModeloActual and then runs ClearCommand, so construction
            // also starts with an empty result list.
            ModeloActual = new CuadraticCongruential();
        }

        public uint d
        {
            get { return ModeloActual.d; }
            set
            {
                if (ModeloActual.d == value) return;
                ModeloActual.d = value;
                OnPropertyChanged("d");
                RefreshGUI();
            }
        }

        public uint c
        {
            get { return ModeloActual.c; }
            set
            {
                if (ModeloActual.c == value) return;
                ModeloActual.c = value;
                OnPropertyChanged("c");
                RefreshGUI();
            }
        }

        public override string Title
        {
            get { return "Congruencial cuadratico"; }

        }

        public override bool CanRun
        {
            // Adds the model's own readiness to the base rule that m must exceed x0 and that no
            // run may be in progress.
            get { return base.CanRun && ModeloActual.CanGenerateNext; }
        }

        protected override void AddPreload()
        {
            // Matches on all five parameters, so a run with the same values as an earlier preload
            // adds nothing. A new object is stored, so later edits to ModeloActual do not change
            // the saved entry.
            var preload = Preloads.FirstOrDefault(
                    i => i.a == a && i.x0 == x0 && i.m == m && i.c == c && i.d == d);

            if (preload == null)
            {
                Preloads.Add(new CuadraticCongruential()
                {
                    a = a,
                    x0 = x0,
                    m = m,
                    c = c,
                    d = d
                });
            }
        }

        public override IEnumerable<string> Errors
        {
            get
            {
                // The parameters are uint, so these tests only catch zero; for example, a = 0
                // yields the first message.
                if (ModeloActual.a <= 0 || ModeloActual.c <= 0 || ModeloActual.d <= 0)
                {
                    yield return "Los parametros deben ser mayor que 0";
                }

                // Each bound is strict: m = 10 with a = 10 already fails, while m = 11 passes.
                if (ModeloActual.m <= ModeloActual.x0
                || ModeloActual.m <= ModeloActual.a
                || ModeloActual.m <= ModeloActual.c
                || ModeloActual.m <= ModeloActual.d)
                {
                    yield return "El Modulo ('m') debe ser mayor que los demas parametros";
                }
            }
        }

        public override IEnumerable<string> Recommendations
        {
            get
            {
                if (!SonPrimosRelativos(ModeloActual.c, ModeloActual.m))
                {
                    yield return "Se recomienda que 'c' sea relativamente primo a m.";
                }

                // For m = 45, whose odd prime factors are 3 and 5, d = 15 passes and d = 9
                // triggers this message. An m with no odd factor, such as 16, never triggers it.
                if (!MultiplosDePrimosImparesDe(ModeloActual.d, ModeloActual.m))
                {
                    yield return "Se recomienda que 'd' sea multiplo de todos los factores primos impares de 'm'.";
                }

                if (!MultiplosDePrimosImparesDe(ModeloActual.a - 1, ModeloActual.m))
                {
                    yield return "Se recomienda que 'a-1' sea multiplo de todos los factores primos impares de 'm'.";
                }



            }
        }

        public override CuadraticCongruential ModeloActual
        {
            // Creates the model on first read, so the property getters never see null.
            get { return _ModeloActual ?? (_ModeloActual = new CuadraticCongruential()); }
            set
            {
                if (value == null) return;
                // Each assignment goes through the property setter, so each changed value raises
                // its own notification and RefreshGUI call.
                a = value.a;
                x0 = value.x0;
                m = value.m;
                d = value.d;
                c = value.c;
                // Results from the previous parameters are discarded after the copy.
                ClearCommand.Execute(null);
            }
        }
    }
}
