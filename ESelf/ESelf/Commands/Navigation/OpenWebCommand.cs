using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ESelf.Commands.Navigation
{
    public class OpenWebCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _parent;
        private readonly Acr.UserDialogs.IUserDialogs _userDialogs;

        public OpenWebCommand(BaseViewModel parent, Acr.UserDialogs.IUserDialogs userDialogs)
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
                    var confirm = await _userDialogs.ConfirmAsync("Zostaniesz teraz przekierowany do przeglądarki WWW.");
                    if (confirm)
                    {
                        if (!url.StartsWith("http"))
                        {
                            url = "http://" + url;
                        }

                        // Text that still is not a valid absolute URI throws here and is handled
                        // by the catch.
                        await Launcher.OpenAsync(new Uri(url));
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    await _userDialogs.AlertAsync("Coś poszło nie tak..");
                }
                // This is reached on every path because the catch does not rethrow.
                _parent.IsBusy = false;
            }
        }
    }
}
