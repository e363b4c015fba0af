/*
 * Code-behind for the onboarding personal-data view. It creates its view model with itself as the
 * view, so navigation commands can target it.
 */
using ESelf.ViewModels.Onboarding;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Onboarding
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingPersonalDataView : ContentView
    {
        public OnboardingPersonalDataView()
        {
            // Set before InitializeComponent, so bindings created while the XAML loads already
            // find the view model.
            BindingContext = new OnboardingPersonalDataViewModel(this);
            InitializeComponent();
        }
    }
}
