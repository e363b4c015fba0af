/*
 * Builds the view's bound view model, passing the view itself in, and forwards an appearing event
 * to that view model.
 */
using ESelf.ViewModels.Onboarding;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingInfoView : ContentView
    {
        private readonly OnboardingInfoViewModel _vm;
        public OnboardingInfoView()
        {
            InitializeComponent();

            // The chained assignment makes the field and BindingContext hold the same instance.
            BindingContext = _vm = new OnboardingInfoViewModel(this);
        }

        private void OnAppearing(object sender, EventArgs e)
        {
            // Relies on _vm set in the constructor.
            _vm.OnApperaing();
        }
    }
}
