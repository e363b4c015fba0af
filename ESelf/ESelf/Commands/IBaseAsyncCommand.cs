/*
 * Extends ICommand with awaitable execution and a way for callers to raise CanExecuteChanged.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ESelf.Commands
{
    public interface IBaseAsyncCommand : ICommand
    {
        public Task ExecuteAsync(object parameter = null);
        public void RaiseCanExecuteChanged(EventArgs parameter = null);
    }
}
