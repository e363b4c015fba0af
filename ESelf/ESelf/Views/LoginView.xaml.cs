/*
 * Sets its own binding context after the markup loads: a LoginViewModel that is handed this view.
 */
using ESelf.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginView : ContentView
    {
        public LoginView()
        {
            InitializeComponent();
            BindingContext = new LoginViewModel(this);
        }
    }
}
