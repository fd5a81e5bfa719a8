/*
 * An ICommand over a delegate and an optional can-execute predicate. CanExecuteChanged is raised
 * only by RaiseCanExecuteChanged, not by WPF's CommandManager, so the command works without a
 * running WPF dispatcher.
 */
using System;
using System.Windows.Input;

namespace Torlafen.Common.UI.WPF.Command
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

        public void Execute(object parameter) => _execute(parameter);

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
