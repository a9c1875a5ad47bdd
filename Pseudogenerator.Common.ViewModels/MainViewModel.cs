/*
 * Root view model that holds the list of generator workspaces shown by the application. The
 * constructor that takes a command manager stores it in a static helper, so the setting is shared
 * by everything that reads CommandManagerHelper, not just this instance.
 */
using Pseudogenerator.Common.Generators.Core;
using Pseudogenerator.Common.ViewModels.Core;
using System.Collections.Generic;
using System.Windows.Input;

namespace Pseudogenerator.Common.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        List<WorkSpaceViewModel> workspaces;

        public MainViewModel()
        {
        }

        /// <summary>
        /// Assigns a static field, so a later MainViewModel built with another manager overwrites
        /// it for every reader.
        /// </summary>
        public MainViewModel(ICommandManager CommandManager)
        {
            CommandManagerHelper.CustomCommandManager = CommandManager;
        }

        public List<WorkSpaceViewModel> WorkSpaces
        {
            get
            {
                // Built on first read, then the same list and the same ten workspace instances are
                // returned on every later read, in this order.
                if(workspaces == null)
                    workspaces = new List<WorkSpaceViewModel>()
                    {
                        new MixedCongruentialViewModel(),
                        new MultiplicativeCongruentialViewModel(),
                        new CuadraticCongruentialViewModel(),
                        new FibonacciViewModel(),
                        new GreenViewModel(),
                        new MitchellMooreViewModel(),
                        new MixedViewModel(),
                        new TwoSetsMixViewModel(),
                        new OneSetMixViewModel(),
                        new ImporterViewModel(),
                    };
                return workspaces;
            }
        }
    }
}
