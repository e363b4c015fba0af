/*
 * Backs the screen shown after a shopping confirmation. It exposes the DTO and profile from the
 * passed pair, the send time and a cutoff date, plus navigation to the main screen.
 */
using System;
using System.Windows.Input;
using ESelf.Commands.Navigation;
using ESelf.Models;
using ESelf.ViewModels.Base;
using ESelf.Views.Main;
using Xamarin.Forms;

namespace ESelf.ViewModels.Request
{
    public class ShoppingConfirmationViewModel : BaseViewModel
    {
        public ShoppingProfileAndDtoModel ShoppingProfileAndDtoModel { get; }

        /// <summary>
        /// Both read through the passed pair on every access, so they follow whatever that object
        /// holds.
        /// </summary>
        public ShoppingTransactionRequestForMobileDTO Dto => ShoppingProfileAndDtoModel.Dto;
        public UserProfile Profile => ShoppingProfileAndDtoModel.Profile;

        public ICommand NavigateToMainPageCommand { get; }

        public DateTime ForbiddenTime { get; }
        public DateTime SendedTime { get; }

        private const int yearsToAdd = 6;

        public ShoppingConfirmationViewModel(ContentView view, ShoppingProfileAndDtoModel dto)
        {
            var buyDate = DateTime.Now;
            buyDate = buyDate.AddYears(yearsToAdd);
            // The cutoff is midnight on 1 January, six years ahead; in year Y the value becomes 1
            // January of Y + 6, whatever the month and day of the purchase.
            ForbiddenTime = new DateTime(buyDate.Year, 1, 1);

            // Read from the clock a second time, so it can differ slightly from the moment used
            // for ForbiddenTime.
            SendedTime = DateTime.Now;

            ShoppingProfileAndDtoModel = dto;

            NavigateToMainPageCommand = new NavigateToMainPersonalScreenCommand(view, this);
        }
    }
}
