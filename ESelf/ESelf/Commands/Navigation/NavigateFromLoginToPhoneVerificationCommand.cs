/*
 * Slides a PhoneVerificationView in from the right over the LoginView, with all behaviour
 * inherited from the generic slide command.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views;

namespace ESelf.Commands.Navigation
{
    public class NavigateFromLoginToPhoneVerificationCommand : SlideFromRightCommand<ESelf.Views.LoginView, PhoneVerificationView>
    {
        public NavigateFromLoginToPhoneVerificationCommand(LoginView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        { }
    }
}
