/*
 * Asks the user for confirmation and then opens the platform mail handler for the string
 * parameter. A mailto: scheme is added when it is missing. Errors are tracked and shown to the
 * user as an alert. IsBusy prevents overlapping dialogs.
 */
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ESelf.Commands.Navigation
{
    public class OpenMailCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _parent;
        private readonly Acr.UserDialogs.IUserDialogs _userDialogs;

        public OpenMailCommand(BaseViewModel parent, Acr.UserDialogs.IUserDialogs userDialogs)
        {
            this._parent = parent;
            this._userDialogs = userDialogs;
        }

        public override bool CanExecute(object parameter)
        {
            // Null, empty or whitespace strings are rejected, as is any non-string parameter.
            return parameter is string url && !string.IsNullOrWhiteSpace(url);
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            // While busy the call is silently dropped, even if CanExecute passed.
            if (_parent.IsBusy == false && parameter is string url)
            {
                _parent.IsBusy = true;
                try
                {
                    var confirm = await _userDialogs.ConfirmAsync("Zostaniesz teraz przekierowany do aplikacji mailingowej.");
                    if (confirm)
                    {
                        // A bare value x becomes mailto:x. A value already starting with mailto:
                        // is left unchanged. The check is case-sensitive.
                        if (!url.StartsWith("mailto:"))
                        {
                            url = "mailto:" + url;
                        }

                        // An invalid URI throws here and lands in the catch, which shows the
                        // alert.
                        await Launcher.OpenAsync(new Uri(url));
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    await _userDialogs.AlertAsync("Coś poszło nie tak..");
                }
                // This is reached on every path because the catch does not rethrow, including when
                // the user declines.
                _parent.IsBusy = false;
            }
        }
    }
}
