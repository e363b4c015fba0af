/*
 * Turns templates into item views: each loader class holds a ListView root and parentValues, and
 * LoadDataTemplate returns one new view per call. The indicator loader goes through
 * CreateMarkerTemplate, while the create-profile loader returns a CreateProfileCard directly.
 */
using ESelf.ViewModels.Profiles;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Profiles
{
    public partial class ListView : Base.ViewWithMenu
    {
        private DataTemplate CreateMarkerTemplate()
        {
            // A corner radius of 5 on a 10×10 view rounds it into a circle. The color resource is
            // read inside the lambda, so each created marker reads it anew.
            return new DataTemplate(() => new PancakeView
            {
                CornerRadius = 5,
                WidthRequest = 10,
                HeightRequest = 10,
                Border = new Border
                {
                    Thickness = 2,
                    Color = (Color)Application.Current.Resources["PrimaryColor"]
                }
            });
        }

        /// <summary>
        /// Loaders of the carousel's data templates: parentValues and root are set by
        /// InitializeComponent, LoadDataTemplate builds one item view.
        /// </summary>
        private sealed partial class UserProfileTemplateLoader
        {
            internal object[] parentValues;
            internal ListView root;
        }

        private sealed class CreateProfileTemplateLoader
        {
            internal object[] parentValues;
            internal ListView root;

            /// <summary>
            /// Uses neither field, so each call just yields a fresh card.
            /// </summary>
            internal object LoadDataTemplate() => new CreateProfileCard();
        }

        private sealed class IndicatorTemplateLoader
        {
            internal object[] parentValues;
            internal ListView root;

            /// <summary>
            /// Builds a new DataTemplate on every call and instantiates it once, so root must be
            /// set before this runs.
            /// </summary>
            internal object LoadDataTemplate() => root.CreateMarkerTemplate().CreateContent();
        }
    }
}
