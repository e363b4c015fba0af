/*
 * Page for editing a profile: it saves the profile's id as a preference, then binds to a view
 * model built from that profile.
 */
using ESelf.ViewModels.Profiles;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Profiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditView : Base.ViewWithMenu
    {
        public EditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() loads the XAML before the binding context is assigned.
        /// </summary>
        public EditView(Models.UserProfile profile) : this()
        {    
            Preferences.Set("Storage.LastSelectedProfile ", profile.Id);
            BindingContext = new EditViewModel(this, profile);
        }
    }
}
