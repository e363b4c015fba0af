/*
 * Adds a view's X and Y to those of each View ancestor, stopping at the first parent that is not a
 * View.
 */
using Xamarin.Forms;

namespace ESelf.Models
{
    public static class ScreenCoords
    {
        public static Point GetScreenCoords(this View view)
        {
            Point viewOrigin = new Point(view.X, view.Y);
            for (var parent = view.Parent as View; parent != null; parent = parent.Parent as View)
            {
                viewOrigin = viewOrigin.Offset(parent.X, parent.Y);
            }

            return viewOrigin;
        }
    }
}
