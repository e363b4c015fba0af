/*
 * Page code-behind that binds a new profile list view model and, on load, hides the app-wide
 * header text before awaiting the model's profile-loading command.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ESelf.ViewModels.Profiles;
using ESelf.Views.Base;

namespace ESelf.Views.Profiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListView : ViewWithMenu
    {
        private readonly ListViewModel _vm;

        public ListView()
        {
            InitializeComponent();

            BindingContext = _vm = new ListViewModel(this);
        }

        private async void ViewLoaded(object sender, EventArgs e)
        {
            App.Current.HeaderTextVisibleController.Visible = false;

            // Reads BindingContext, not _vm, so loading is skipped if the context has been
            // replaced by something other than a ListViewModel.
            var vm = BindingContext as ListViewModel;
            if (vm != null)
                await vm.LoadUserProfilesCommand.ExecuteAsync(null);
        }
    }
}
