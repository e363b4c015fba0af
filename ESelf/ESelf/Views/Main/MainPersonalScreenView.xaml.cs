/*
 * Page code-behind that builds its XAML, binds a personal-screen view model to itself, and, once
 * loaded, shows the app's header text and runs the view model's profile check.
 */
using ESelf.Views.Base;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPersonalScreenView : ViewWithMenu
    {
        public MainPersonalScreenView()
        {
            InitializeComponent();
            // The view model receives this page.
            this.BindingContext = new ViewModels.Main.MainPersonalScreenViewModel(this);
        }

        private void ViewLoaded(object sender, System.EventArgs e)
        {
            // Header visibility is app-wide state, so this page turns it on each time it loads.
            App.Current.HeaderTextVisibleController.Visible = true;
            (this.BindingContext as ViewModels.Main.MainPersonalScreenViewModel).CheckIfUserHasProfilesCommand.Execute(null);
        }
    }
}
