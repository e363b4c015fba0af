using ESelf.ViewModels.Onboarding;
using Xamarin.CommunityToolkit.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Onboarding
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OnboardingPinCreationView : ContentView
	{
		public OnboardingPinCreationView()
		{
			InitializeComponent ();
			// The view model receives this view, so it is created after InitializeComponent has
			// built the named PinEntry boxes.
			this.BindingContext = new OnboardingPinCreationViewModel(this);
		}

		/// <summary>
		/// Handler for the LifecycleEffect Loaded event declared in the XAML; it must keep this
		/// signature.
		/// </summary>
		void Appearing(object sender, System.EventArgs e)
		{

		}
	}
}
