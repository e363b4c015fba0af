/*
 * Android renderer for SearchBar. It looks up the platform's search_plate view by resource name
 * inside the native control and paints that view transparent.
 */
using System;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ESelf.Droid.Renderers
{
    public class CustomSearchBarRenderer : SearchBarRenderer
    {
        public CustomSearchBarRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
                return;

            try
            {
                // GetIdentifier returns 0 when the name cannot be resolved; FindViewById then
                // yields null and the ?. skips the call. Any exception is swallowed, so a styling
                // failure never breaks rendering.
                int plateId = Resources.GetIdentifier("android:id/search_plate", null, null);
                Control.FindViewById(plateId)
                    ?.SetBackgroundColor(Color.Transparent.ToAndroid());
            }
            catch (Exception)
            {
            }
        }
    }
}
