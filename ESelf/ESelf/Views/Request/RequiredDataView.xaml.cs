/*
 * Code-behind for a Xamarin.Forms view whose layout comes entirely from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Request
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequiredDataView : ContentView
    {
        public RequiredDataView()
        {
            InitializeComponent();
        }
    }
}
