/*
 * Xamarin.Forms page that creates its view model with a reference to itself, binds to it, and
 * passes its appearing event on to it.
 */
using ESelf.ViewModels.Profiles;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Profiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreationView : Base.ViewWithMenu
    {
        private readonly CreationViewModel _vm;
        public CreationView()
        {
            InitializeComponent();
            // The view model is also kept in _vm so the Appearing handler can call it without
            // casting BindingContext.
            BindingContext = _vm = new CreationViewModel(this);
        }

        private async void Appearing(object sender, EventArgs e)
        {
            _vm.OnAppearing();
        }
    }
}
