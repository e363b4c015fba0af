/*
 * Holds what a newsletter confirmation screen shows: the profile and request from one combined
 * model, the construction time, a cut-off date, and a command back to the main personal screen.
 */
using System;
using System.Windows.Input;
using ESelf.ViewModels.Base;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Models;
using ESelf.Services;

namespace ESelf.ViewModels.Request
{
    public class NewsletterConfirmationViewModel : BaseViewModel
    {
        private const int yearsToAdd = 6;

        public NewsletterProfileAndDtoModel NewsletterProfileAndDtoModel { get; }
        public DateTime SendedTime { get; }
        public DateTime ForbiddenTime { get; }
        /// <summary>
        /// Dto and Profile read through the combined model on every access, so a null model passed
        /// to the constructor only fails here, with NullReferenceException.
        /// </summary>
        public NewsletterTransactionRequestForMobileDTO Dto => NewsletterProfileAndDtoModel.Dto;
        public UserProfile Profile => NewsletterProfileAndDtoModel.Profile;
        public ICommand NavigateToMainPageCommand { get; }

        public NewsletterConfirmationViewModel(
            Xamarin.Forms.ContentView view, 
            NewsletterProfileAndDtoModel dto)
        {
            // Taken from the clock at construction, not from the request.
            SendedTime = DateTime.Now;
            // Always 1 January of the year six years from now; for example, a request sent during
            // 2024 gives 1 January 2030.
            ForbiddenTime = new DateTime(DateTime.Now.AddYears(yearsToAdd).Year, 1, 1);
            NewsletterProfileAndDtoModel = dto;
            NavigateToMainPageCommand = new NavigateToMainPersonalScreenCommand(view, this);
        }
    }
}
