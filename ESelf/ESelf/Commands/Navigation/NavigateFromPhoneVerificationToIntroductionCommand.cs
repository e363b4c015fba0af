/*
 * Slides an OnboardingInfoView in from the right over the PhoneVerificationView, reusing the
 * generic slide command unchanged, with nothing added here.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views;

namespace ESelf.Commands.Navigation
{
    public class NavigateFromPhoneVerificationToIntroductionCommand : SlideFromRightCommand<PhoneVerificationView, OnboardingInfoView>
    {
        public NavigateFromPhoneVerificationToIntroductionCommand(PhoneVerificationView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        { }
    }
}
