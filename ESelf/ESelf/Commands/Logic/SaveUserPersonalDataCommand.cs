/*
 * Saves the first name and mail from the personal-data view model both to the personal-data
 * service and to the Firebase user profile. The three writes run at the same time and all of them
 * are awaited. CanExecute needs a non-blank first name and a valid mail, and is checked again
 * whenever the view model or its Mail object raises PropertyChanged. A FirebaseException is shown
 * in an alert and then rethrown. Other errors are rethrown unchanged, and the busy flag is cleared
 * in every case.
 */
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Onboarding;
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using ESelf.Services;
using ESelf.Exceptions;

namespace ESelf.Commands.Logic
{
    public class SaveUserPersonalDataCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;
        private readonly PersonalDataViewModel _personalDataViewModel;
        private readonly IFirebaseClient _firebaseClient;
        private readonly IPersonalDataService _personalDataService;

        public SaveUserPersonalDataCommand(IBaseViewModel baseViewModel, PersonalDataViewModel personalDataViewModel,
            IFirebaseClient firebase, IPersonalDataService personalDataService)
        {
            _baseViewModel = baseViewModel;
            _personalDataViewModel = personalDataViewModel;
            personalDataViewModel.PropertyChanged += UpdateSelfCanExecute;
            personalDataViewModel.Mail.PropertyChanged += UpdateSelfCanExecute;
            _firebaseClient = firebase;
            _personalDataService = personalDataService;
        }

        private void UpdateSelfCanExecute(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        public override bool CanExecute(object parameter)
        {
            return !string.IsNullOrWhiteSpace(_personalDataViewModel.FirstName) && _personalDataViewModel.Mail.IsValid;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy == false)
            {
                _baseViewModel.IsBusy = true;
                try
                {
                    // Awaiting WhenAll throws the exception of the first faulted task in argument
                    // order, so the Firebase alert appears only when both service writes
                    // succeeded.
                    await Task.WhenAll(
                        _personalDataService.SetFullName(_personalDataViewModel.FirstName),
                        _personalDataService.SetMail(_personalDataViewModel.Mail.Value),
                        _firebaseClient.WriteUserProfile(_personalDataViewModel.FirstName, _personalDataViewModel.Mail.Value)
                    );
                }
                catch (FirebaseException ex)
                {
                    await UserDialogs.Instance.AlertAsync(ex.Message);
                    throw;
                }
                catch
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
}
