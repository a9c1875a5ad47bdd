/*
 * Supplies the shared view-model plumbing for generator workspaces: change notification, run and
 * clear commands, result storage and a set of statistical tests over the results. A run first
 * marks work in progress and saves a preload through the subclass. It then starts LoadSync on a
 * task, which fills Results from the model's full list, announces Results and Tests again and
 * clears the busy flag. Tests are recomputed against the current Results on every read. Two static
 * helpers supply the number checks that subclasses use for their recommendations.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Pseudogenerator.Common.Checkers;
using Pseudogenerator.Common.Checkers.Core;
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.Generators.Core;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System;

namespace Pseudogenerator.Common.ViewModels.Core
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propName = null)
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation. CallerMemberName
            // supplies the calling property's name when none is passed.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propName));
        }
    }

    public abstract class WorkSpaceViewModel : ViewModelBase
    {
        private ObservableCollection<RandomNumber> _Results;

        private ICommand runCommand;

        private ICommand clearCommand;

        public ICollection<ICommand> actionCommands;

        private bool _InWorkProgress;

        public abstract bool CanRun { get; }

        public abstract string Title { get; }

        public abstract IEnumerable<string> Errors { get; }

        public abstract IEnumerable<string> Recommendations { get; }

        public ObservableCollection<RandomNumber> Results
        {
            // Before any run, each read returns a new empty collection that is not stored.
            get { return _Results ?? new ObservableCollection<RandomNumber>(); }
            protected set { _Results = value; }
        }

        protected abstract void LoadSync();

        protected abstract void AddPreload();

        public ICommand RunCommand
        {
            get
            {
                // Created once on first access; the command is enabled only while CanRun is true.
                return runCommand ?? (runCommand = new RelayCommand("Ejecutar", a => Run(), p => CanRun));
            }
        }

        void Run()
        {
            OnPropertyChanged("ErrorMessage");
            OnPropertyChanged("Tests");
            // Setting the busy flag first makes CanRun false in the generic subclass, so the
            // command cannot start a second run while this one loads.
            InWorkProgress = true;

            AddPreload();

            LoadResults();

        }

        async void LoadResults()
        {
            // The await hands control back to the caller at once, so Run returns before LoadSync
            // has produced any results.
            await Task.Factory.StartNew(LoadSync);
        }

        public ICommand ClearCommand
        {
            get { return clearCommand ?? (clearCommand = new RelayCommand("Limpiar datos", a => Clear())); }
        }

        void Clear()
        {
            Results.Clear();
            OnPropertyChanged("Results");
        }

        public ICollection<ICommand> ActionCommands
        {
            get { return actionCommands ?? (actionCommands = new List<ICommand> { RunCommand, ClearCommand }); }
        }

        public void RefreshGUI()
        {

            OnPropertyChanged("Errors");
            OnPropertyChanged("Recommendations");
            OnPropertyChanged("CanRun");
        }

        public KeyValuePair<string, bool>[] Tests
        {
            get
            {
                
                var items = new List<KeyValuePair<string, bool>>();

                // Each test gets its own list copy of the results. A test that throws is reported
                // as failed instead of aborting the whole table.
                foreach (var testBase in _Tests)
                {
                    var val = false;
                    try
                    {
                        val = testBase.Test(Results.ToList());
                    }
                    catch
                    {
                        val = false;
                    }
                    items.Add(new KeyValuePair<string, bool>(testBase.TestName, val));
                }

            
                return items.ToArray();
            }
        }

        public bool InWorkProgress
        {
            get { return _InWorkProgress; }
            set
            {
                if (_InWorkProgress == value) return;
                _InWorkProgress = value;
                OnPropertyChanged();
            }
        }

        List<TestBase> _Tests
        {
            get
            {
                // Nine tests, created anew on every access, so no instance is reused between
                // evaluations.
                return new List<TestBase>
                {
                    new AverageTest(),
                    new FrequencyTest(5),
                    new KolmogorovSmirnovTest(),
                    new NumbersAsDigitsDistanceTest(5),
                    new NumbersAsRealsDistanceTest(5, 0.1, 0.8),
                    new SeriesTest(),
                    new PokerTest(),
                    new AboveAndBelowTheAverageRunsTest(),
                    new UpAndDownRunsTest()
                };
            }
        }

        protected static bool SonPrimosRelativos(double a, double b)
        {
            var divisorsOfA = new List<long>();
            var divisorsOfB = new List<long>();

            // Collects every divisor by trial division, so cost grows linearly with a and b. A
            // value of 0 or less yields no divisors, which makes the result true.
            for (long i = 1; i <= a; i++)
            {
                if (a % i == 0)
                    divisorsOfA.Add(i);
            }

            for (long i = 1; i <= b; i++)
            {
                if (b % i == 0)
                    divisorsOfB.Add(i);
            }

            // Any shared divisor above 1 means the numbers are not coprime. For 6 and 9 the
            // divisors are 1, 2, 3, 6 and 1, 3, 9, and the shared 3 gives false.
            for (var i = 0; i < divisorsOfA.Count; i++)
            {
                if (divisorsOfB.Contains(divisorsOfA[i]) && divisorsOfA[i] != 1)
                    return false;
            }

            return true;
        }

        protected static bool MultiplosDePrimosImparesDe(double valor, double m)
        {
            // Walks odd candidates only, so factors of 2 in m are ignored. When m is below 3 the
            // loop does not run and the result is true.
            for (long i = 3; i <= m; i += 2)
            {
                if (m % i == 0 && valor % i != 0)
                    return false;
                while (m % i == 0) m /= i;
            }

            return true;
        }
    }

    public abstract class WorkSpaceViewModel<T> :WorkSpaceViewModel where T : MethodBase

    {
        public abstract T ModeloActual { get; set; }

        public override bool CanRun
        {
            // Requires the seed to be below the modulus and no run to be underway.
            get { return (ModeloActual.m > ModeloActual.x0 && !InWorkProgress); }
        }

        private ObservableCollection<T> _Preloads; //Valores precargados

        public ObservableCollection<T> Preloads
        {
            get { return _Preloads ?? (_Preloads = new ObservableCollection<T>()); }
            private set { _Preloads = value; }
        }

        protected override void LoadSync()
        {

            // Replaces the collection instead of filling the old one, so the Results notification
            // makes bindings pick up the new instance. Tests is announced after it, so the tests
            // read the new values.
            Results = new ObservableCollection<RandomNumber>(ModeloActual.GetFullList());
            OnPropertyChanged("Results");
            OnPropertyChanged("Tests");

            // Clearing the flag last lets CanRun become true again only after the result and test
            // notifications are raised.
            InWorkProgress = false;
        }
    }
}
