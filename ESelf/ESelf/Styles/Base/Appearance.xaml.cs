/*
 * A XAML resource dictionary whose entries InitializeComponent loads; there is no other code.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Styles.Base
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Appearance : ResourceDictionary
    {
        public Appearance()
        {
            InitializeComponent();
        }
    }
}
