/*
 * A history page that, once loaded, hides the app-wide header text and has its view model load the
 * history list.
 */
using ESelf.ViewModels.History;
using System;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.History
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListView : Base.ViewWithMenu
    {
        public ListView()
        {
            InitializeComponent();

            // The view model is handed this page itself.
            BindingContext = new ListViewModel(this);
        }

        void ViewLoaded(object sender, EventArgs e)
        {
            // Hides the header text app-wide, then loads history; the null-conditional call skips
            // loading if BindingContext is no longer a ListViewModel.
            App.Current.HeaderTextVisibleController.Visible = false;

            (BindingContext as ListViewModel)?.LoadHistoryCommand.Execute(null);
        }
    }
}
