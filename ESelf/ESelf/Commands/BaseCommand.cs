/*
 * Minimal synchronous command base: subclasses provide Execute, and CanExecute allows execution
 * unless overridden.
 */
using System;
using System.Windows.Input;

namespace ESelf.Commands
{
    public abstract class BaseCommand: ICommand
    {
        public event EventHandler CanExecuteChanged;

        public abstract void Execute(object parameter);
        public virtual bool CanExecute(object parameter) => true;
    }
}
