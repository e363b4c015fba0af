using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Profiles
{
    /// <summary>
    /// The trailing "add profile" card of the profiles carousel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateProfileCard : ContentView
    {
        public CreateProfileCard()
        {
            InitializeComponent();
        }
    }
}
