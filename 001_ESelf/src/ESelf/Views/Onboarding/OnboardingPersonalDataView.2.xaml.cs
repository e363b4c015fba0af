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
            // Must run first so named elements like mail and confirm exist before the view model
            // uses them.
            InitializeComponent();

            // The view model receives this view; the XAML's x:DataType requires
            // OnboardingPersonalDataViewModel as context.
            BindingContext = new OnboardingPersonalDataViewModel(this);
        }
    }
}
