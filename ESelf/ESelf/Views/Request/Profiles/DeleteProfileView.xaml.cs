/*
 * Code-behind for a content view whose XAML markup is compiled at build time and loaded on
 * construction.
 */
using ESelf.ViewModels.Profiles;

using Xamarin.Forms.Xaml;

namespace ESelf.Views.Request.Profiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeleteProfileView : Xamarin.Forms.ContentView
    {
        public DeleteProfileView()
        {
            // Builds the child controls from the markup, so named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
