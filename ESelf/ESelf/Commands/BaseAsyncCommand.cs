/*
 * Base for commands whose work is asynchronous: subclasses supply ExecuteAsync, and the ICommand
 * Execute starts it as async void, so a caller of Execute gets no task to await.
 */
using System;
using System.Threading.Tasks;

namespace ESelf.Commands
{
    public abstract class BaseAsyncCommand : IBaseAsyncCommand
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged(EventArgs parameter = null)
        {
            CanExecuteChanged?.Invoke(this, parameter);
        }

        public abstract Task ExecuteAsync(object parameter = null);

        public virtual bool CanExecute(object parameter) => true;

        public virtual async void Execute(object parameter)
        {
            await this.ExecuteAsync(parameter);
        }
    }
}
