/*
 * Compiled XAML page whose profile constructor loads the markup, then binds a DeletionViewModel
 * built from the page and the given profile.
 */
namespace ESelf.Views.Profiles
{
    using ESelf.ViewModels.Profiles;
    using ESelf.Views.Base;
    using ESelf.Models;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeletionView : ViewWithMenu
    {
        public DeletionView()
	    {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() loads the markup before the binding context is set.
        /// </summary>
        public DeletionView(UserProfile profile) : this()
        {
            BindingContext = new DeletionViewModel(this, profile);
        }
    }
}
