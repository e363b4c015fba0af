/*
 * Content view whose constructor just builds its layout from the XAML markup, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.History
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListReportSkeletonControl : ContentView
    {
        public ListReportSkeletonControl()
        {
            InitializeComponent();
        }
    }
}
