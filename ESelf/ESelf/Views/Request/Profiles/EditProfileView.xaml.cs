/*
 * Code-behind for a Xamarin.Forms view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Request.Profiles
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditProfileView : ContentView
	{
		public EditProfileView()
		{
			// Builds the XAML-declared controls; they aren't usable before this call.
			InitializeComponent();
		}
	}
}
