using System.Reactive;
using System.Reactive.Linq;
using ESelf.Models;
using ESelf.Resources.Markups;
using ESelf.Utils;
using ESelf.ViewModels.Common;
using ESelf.Views.Mobile.Base;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Sharpnado.Shadows;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MPair = System.Collections.Generic.KeyValuePair<string, string>;

namespace ESelf.Views.Request
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileSelectionView : ContentView
    {
        /// <summary>
        /// Shows the profile carousel, its page dots and hint, all toggled by States.IsListView;
        /// the empty view picks the no-data or load-failure message from IsEmpty and IsError.
        /// </summary>
        public ProfileSelectionView()
        {
            // Loads the compiled XAML; the named carousel and indicatorView are set only after
            // this call.
            InitializeComponent();
        }
    }
}
