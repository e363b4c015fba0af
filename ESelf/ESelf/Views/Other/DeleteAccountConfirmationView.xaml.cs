/*
 * Page that creates its view model with a reference to itself, binds to it, and hands its
 * appearing event to the view model.
 */
using ESelf.ViewModels.Other;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Other
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DeleteAccountConfirmationView : Base.ViewWithMenu
    {
        private readonly DeleteAccountConfirmationViewModel _vm;

        public DeleteAccountConfirmationView()
		{
			InitializeComponent();
			BindingContext = _vm = new DeleteAccountConfirmationViewModel(this);
		}

        /// <summary>
        /// Event-handler signature forces async void, so nothing awaits this method.
        /// </summary>
        async void Appearing(object sender, EventArgs e)
        {
            await _vm.OnApperaing();
        }
    }


}
