/*
 * Page whose view model, built with a hub from the factory, is subscribed and told to load the
 * token and check profiles when the view loads, then stopped and unsubscribed when it unloads.
 */
using System;
using ESelf.ViewModels.Main;
using ESelf.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TokenView : ViewWithMenu
    {
        private readonly TokenViewModel _vm;
        
        public TokenView()
        {
            InitializeComponent();
            BindingContext = _vm = new TokenViewModel(this, Services.Factory.TokenHubFactory.Create());
        }

        private void ViewLoaded(object sender, EventArgs e)
        {
            _vm.Subscribe();
            _vm.LoadTokenCommand.Execute(null);
            (BindingContext as TokenViewModel).CheckIfUserHasProfilesCommand.Execute(null);
        }

        private void ViewUnLoaded(object sender, EventArgs e)
        {
            // Token data is stopped before the view model unsubscribes, reversing the load order.
            _vm.TokenData.Stop();
            _vm.Unsubscribe();
        }
    }
}
