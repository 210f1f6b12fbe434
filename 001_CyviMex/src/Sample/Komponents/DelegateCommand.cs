/*
 * Runs a given action as an ICommand and passes the parameter through; CanExecute is always true
 * and CanExecuteChanged is never raised.
 */
using System;
using System.Windows.Input;

namespace CyviMex.Sample.Komponents
{
    public class DelegateCommand : ICommand
    {
        readonly Action<object> execute;

        public DelegateCommand(Action<object> v_execute)
        {
            execute = v_execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute(parameter);
    }
}
