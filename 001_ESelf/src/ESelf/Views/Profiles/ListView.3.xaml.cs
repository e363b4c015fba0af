using ESelf.Models;
using ESelf.ViewModels.Profiles;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Profiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListView : Base.ViewWithMenu
    {
        public ListView()
        {
            // Builds the card from the compiled XAML; elements declared there do not exist before
            // this call.
            InitializeComponent();
        }
    }
}
