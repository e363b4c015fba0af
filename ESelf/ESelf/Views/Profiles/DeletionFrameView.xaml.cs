/*
 * Code-behind for a XAML-defined content view whose markup is compiled at build time.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Profiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeletionFrameView : ContentView
    {
        public DeletionFrameView()
        {
            // Builds the elements declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
