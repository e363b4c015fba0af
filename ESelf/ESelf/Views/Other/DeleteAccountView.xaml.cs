/*
 * Page code-behind that loads its compiled XAML layout, then binds a view model handed this page
 * instance.
 */
using ESelf.ViewModels.Other;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeleteAccountView : ESelf.Views.Base.ViewWithMenu
    {
        public DeleteAccountView()
        {
            InitializeComponent();
            // Set after InitializeComponent, so XAML-declared bindings resolve against elements
            // that already exist.
            BindingContext = new DeleteAccountViewModel(this);
        }
    }
}
