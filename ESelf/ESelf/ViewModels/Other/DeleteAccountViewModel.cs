/*
 * Backs the step before account deletion, offering navigation onward to the SMS confirmation or
 * back to the about-app screen; the hardware back button runs the latter with true as its
 * parameter and reports the press as handled.
 */
using System.Windows.Input;
using ESelf.Commands.Navigation;
using ESelf.ViewModels.Base;
using Xamarin.Forms;

namespace ESelf.ViewModels.Other
{
    public class DeleteAccountViewModel : BaseViewModel, IBackButton
    {
        public ICommand NavigateToAboutApplicationCommand { get; }
        public ICommand NavigateToConfirmDeleteAccountCommand { get; }

        public DeleteAccountViewModel(ContentView view)
        {
            NavigateToAboutApplicationCommand = new NavigateToAboutApplicationCommand(view, this);
            NavigateToConfirmDeleteAccountCommand = new NavigateToConfirmDeleteAccountCommand(view, this);
        }

        public bool BackButtonPressed()
        {
            NavigateToAboutApplicationCommand.Execute(true);
            return true;

        }
    }
}
