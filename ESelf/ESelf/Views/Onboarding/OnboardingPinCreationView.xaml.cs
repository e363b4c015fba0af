/*
 * Code-behind for the onboarding PIN creation view. It assigns its view model before loading the
 * XAML. Appearing is a handler with an empty body.
 */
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
            // Passes this view in so the slide command can navigate away from it.
            BindingContext = new OnboardingPinCreationViewModel(this);
            InitializeComponent();
        }

        void Appearing(object sender, System.EventArgs e)
        {

        }
    }
}
