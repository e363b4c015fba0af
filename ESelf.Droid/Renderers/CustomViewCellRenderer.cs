/*
 * ViewCell renderer that remembers the native view from its latest GetCellCore call. When a cell
 * reports a change to IsSelected, it paints that remembered view white.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ESelf.Droid.Renderers
{
    public class CustomViewCellRenderer : ViewCellRenderer
    {
        /// <summary>
        /// Assigned only in GetCellCore. If it is still null when a property change arrives, the
        /// catch below absorbs the resulting exception.
        /// </summary>
        private global::Android.Views.View _cell;
        protected override global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView,
            ViewGroup parent, Context context)
        {
            _cell = base.GetCellCore(item, convertView, parent, context);
            return _cell;
        }

        protected override void OnCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnCellPropertyChanged(sender, e);

            // The color is set to white whether the new value is selected or deselected.
            if (e.PropertyName == "IsSelected")
            {
                try
                {
                    _cell.SetBackgroundColor(Color.White.ToAndroid());
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
