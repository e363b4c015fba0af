/*
 * Holds control styles as a XAML-compiled resource dictionary, and exposes a shared instance that
 * is created once.
 */
using Sharpnado.Shades;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ESelf.Styles.Base
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlsStyle : ResourceDictionary
    {
		public static ControlsStyle SharedInstance { get; } = new ControlsStyle();

        public ControlsStyle()
        {
            // Loads the styles declared in the XAML into this dictionary; without this call it
            // stays empty.
            InitializeComponent();
        }
    }
}
