using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Profiles
{
    /// <summary>
    /// The profile form of an ICreationViewModel, each validated field with its first error.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreationFrameView : ContentView
    {
        public CreationFrameView()
        {
            InitializeComponent();
        }
    }
}
