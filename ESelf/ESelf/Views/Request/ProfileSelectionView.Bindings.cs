/*
 * Supplies the profile selection view with binding factories and an indicator template. Each
 * static method returns a new Binding whose path is built from UserProfile member names. The
 * indicator's border color is looked up first in the view's own resources, then in the
 * application's.
 */
using ESelf.Models;
using ESelf.ViewModels.Request;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Request
{
    public partial class ProfileSelectionView : ContentView
    {
        private static Binding ProfileNameBinding() => new Binding(nameof(UserProfile.ProfileName));

        private static Binding FirstNameBinding() => new Binding(nameof(UserProfile.FirstName));

        private static Binding LastNameBinding() => new Binding(nameof(UserProfile.LastName));

        private static Binding EmailBinding() => new Binding(nameof(UserProfile.Email));

        private static Binding PhoneNumberBinding() => new Binding(nameof(UserProfile.PhoneNumber));

        /// <summary>
        /// The dotted path reads IsNotNull from the nested ShippingAddress, one-way so the view
        /// only reads it.
        /// </summary>
        private static Binding HasShippingAddressBinding() =>
            new Binding(nameof(UserProfile.ShippingAddress) + "." + nameof(ShippingAddress.IsNotNull), BindingMode.OneWay);

        private static Binding ShippingAddressBinding() => new Binding(nameof(UserProfile.ShippingAddress));

        private DataTemplate CreateIndicatorTemplate()
        {
            // The factory runs for every indicator created, so each one repeats the color lookup.
            return new DataTemplate(() => new Xamarin.Forms.PancakeView.PancakeView
            {
                CornerRadius = new CornerRadius(5),
                WidthRequest = 10d,
                HeightRequest = 10d,
                Border = new Xamarin.Forms.PancakeView.Border
                {
                    Thickness = 2,
                    Color = (Color)FindResource("PrimaryColor")
                }
            });
        }

        private object FindResource(string key)
        {
            // A view without its own dictionary, or without the key, falls back to the
            // application-wide resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
