/*
 * Wraps a delegate and an optional predicate as a WPF ICommand with a display title. Execute
 * passes its parameter straight to the delegate, and CanExecute consults the predicate.
 * CanExecuteChanged subscriptions are not stored on the instance but forwarded to the shared
 * custom command manager.
 */
using System;
using System.Windows.Input;

namespace Pseudogenerator.Common.ViewModels.Core {
    public class RelayCommand : ICommand {

        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        public string Title { get; set; }

        public RelayCommand(string Title, Action<object> execute) : this(Title, execute, null) {
        }


        public RelayCommand(string Title, Action<object> execute, Predicate<object> canExecute) {
            // A command without an action is rejected here, so Execute never has to check for
            // null.
            if (execute == null)
                throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
            this.Title = Title;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter) {
            // Without a predicate the command is always enabled.
            return _canExecute == null ? true : _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged {
            add { CommandManagerHelper.CustomCommandManager.AddRequerySuggested(value); }
            remove { CommandManagerHelper.CustomCommandManager.RemoveRequerySuggested(value); }
        }

        public void Execute(object parameter) {
            _execute(parameter);
        }
    }
}
