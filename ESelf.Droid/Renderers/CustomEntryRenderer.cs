/*
 * Android renderer for the Xamarin.Forms Entry. Once the native control exists, it zeroes the
 * control's top and bottom padding, keeps the side padding, and replaces the control's background
 * with a transparent color.
 */
using Android.Content;
using Android.Graphics;
using Xamarin.Forms.Platform.Android;

namespace ESelf.Droid.Renderers
{
    public class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.SetPadding(Control.PaddingLeft, 0, Control.PaddingRight, 0);
                Control.SetBackgroundColor(Color.Transparent);
            }
        }       
    }
}
