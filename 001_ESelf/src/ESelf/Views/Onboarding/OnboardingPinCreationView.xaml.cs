using ESelf.ViewModels.Onboarding;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Onboarding
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingPinCreationView : ContentView
    {
        public OnboardingPinCreationView()
        {
            // The view model is created before InitializeComponent, so the XAML bindings resolve
            // against it when the page loads.
            BindingContext = new OnboardingPinCreationViewModel(this);
            InitializeComponent();
        }
    }
}
