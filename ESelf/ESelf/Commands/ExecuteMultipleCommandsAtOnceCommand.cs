/*
 * Combines several commands into one asynchronous command. The constructor subscribes to each
 * child's CanExecuteChanged and re-raises it as its own. CanExecute requires every child to agree,
 * and ExecuteAsync runs the children one after another in array order, awaiting those that
 * implement IBaseAsyncCommand.
 */
using ESelf.Models;
using Microsoft.AppCenter.Crashes;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System;

using Microsoft.Extensions.Logging;

namespace ESelf.Commands
{
    public class ExecuteMultipleCommandsAtOnceCommand : BaseAsyncCommand
    {
        private readonly ICommand[] _baseAsyncCommands;
        private readonly ILogger<ExecuteMultipleCommandsAtOnceCommand> _logger = LoggerHelper.PrepareLogger<ExecuteMultipleCommandsAtOnceCommand>();

        public ExecuteMultipleCommandsAtOnceCommand(params ICommand[] baseAsyncCommands)
        {
            this._baseAsyncCommands = baseAsyncCommands;
            foreach (var command in baseAsyncCommands)
            {
                command.CanExecuteChanged += ChainCanExecuteChanged;
            }
        }

        private void ChainCanExecuteChanged(object sender, EventArgs e)
        {
            this.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// All returns true for an empty array, so a composite with no children can always run.
        /// </summary>
        public override bool CanExecute(object parameter) => this._baseAsyncCommands.All(a => a.CanExecute(parameter));

        public override async Task ExecuteAsync(object parameter = null)
        {
            try
            {
                foreach (var command in this._baseAsyncCommands)
                {
                    // Other commands are started through Execute, and the loop moves on as soon as
                    // that call returns.
                    if (command is IBaseAsyncCommand asyncCommand)
                        await asyncCommand.ExecuteAsync(parameter);
                    else
                        command.Execute(parameter);
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining children. It is reported and logged but not
                // rethrown, so the caller's await completes normally.
                Crashes.TrackError(ex);
                _logger.LogError(ex.StackTrace);
            }
        }
    }
}
