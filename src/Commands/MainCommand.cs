/*
 * Adapts a parameterless action and a parameter-taking predicate to WPF's ICommand. The command
 * manager's requery events decide when bound controls check again whether the command can run.
 */
using System;
using System.Windows.Input;

namespace 简易静态服务器.Commands
{
    public class MainCommand : ICommand
    {
        /// <summary>
        /// Handlers go to CommandManager.RequerySuggested, so WPF re-polls CanExecute on its global
        /// requery and this class never raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        Func<object, bool> CanExecuteEx;
        Action Exctue;
        public MainCommand(Action Exectue, Func<object,bool> CanExcetue)
        {
            this.Exctue = Exectue ?? throw new ArgumentNullException("erro");
            this.CanExecuteEx = CanExcetue;
        }
        public bool CanExecute(object parameter)
        {
            return this.CanExecuteEx.Invoke(parameter);
        }
        public void Execute(object parameter)
        {
            // The command parameter is ignored, because the stored action takes none.
            this.Exctue?.Invoke();
        }
    }
}
