/*
 * Deletes the user's account through the user service, then the profile through the native bridge,
 * then clears the app's service states. A run is skipped while the view model is busy.
 */
using ESelf.Exceptions;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System.Threading.Tasks;
using Acr.UserDialogs;
using ESelf.ViewModels.Request;
using System;
using ESelf.Configuration;
using System.ComponentModel;

namespace ESelf.Commands.Profile
{
    public class DeleteUserAccountCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;

        private readonly IUserService _userService;

        private readonly INativeBridge _nativeBridge;

        public DeleteUserAccountCommand(
            IBaseViewModel baseViewModel,
            IUserService userService,
            INativeBridge nativeBridge)
        {
            _baseViewModel = baseViewModel;
            _userService = userService;
            _nativeBridge = nativeBridge;
        }

        private void BindSelfRaiseCanExecute(object sender, PropertyChangedEventArgs e)
            => RaiseCanExecuteChanged(null);

        public async override Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy)
            {
                return;
            }

            // IsBusy blocks a second run until the finally block resets it, even when an exception
            // propagates.
            _baseViewModel.IsBusy = true;
            try
            {
                // The steps run in order, and a failure in one skips the ones after it, so the
                // native profile is kept when account deletion fails.
                await _userService.DeleteAccount();
                await _nativeBridge.DeleteProfile();
                App.Current.ServicesProvider.ClearStates();
            }
            catch (FirebaseException ex)
            {
                // Firebase errors are reported to App Center and shown in an alert before being
                // rethrown; other exceptions are rethrown without either step.
                Crashes.TrackError(ex);
                await UserDialogs.Instance.AlertAsync(ex.Message);
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _baseViewModel.IsBusy = false;
            }
        }
    }
}
