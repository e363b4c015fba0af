using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Profiles
{
    /// <summary>
    /// The profile form of an IEditViewModel, each validated field with its first error.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditFrameView : ContentView
    {
        public EditFrameView()
        {
            InitializeComponent();
        }
    }
}
