/*
 * A compiled-XAML content view whose Appearing handler passes the event on to the OnAppearing
 * method of its bound CreateProfileFromRequestViewModel.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ESelf.ViewModels.Request;

namespace ESelf.Views.Request.Profiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateProfileView : ContentView
    {
        #region Constructor

        public CreateProfileView()
        {
            InitializeComponent();
        }

        #endregion

        #region Handler

        /// <summary>
        /// If the binding context is null or of another type, the cast yields null and the call is
        /// skipped without error.
        /// </summary>
        private async void Appearing(object sender, EventArgs e)
            => (this.BindingContext as CreateProfileFromRequestViewModel)?.OnAppearing();

        #endregion
    }
}
