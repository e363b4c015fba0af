/*
 * Code-behind that binds this view to an OnboardingLoginWithPinViewModel created with itself,
 * before the XAML loads.
 */
using ESelf.ViewModels.Onboarding;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Onboarding
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingThirdStepView : ContentView
    {
        public OnboardingThirdStepView()
        {
            BindingContext = new OnboardingLoginWithPinViewModel(this);
            InitializeComponent();
        }
    }
}
