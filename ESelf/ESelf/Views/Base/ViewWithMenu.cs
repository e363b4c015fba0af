/*
 * Keeps an attached menu view sharing this view's binding context, copying the context when the
 * menu is assigned and again whenever the context changes.
 */
using Xamarin.Forms;

namespace ESelf.Views.Base
{
    public class ViewWithMenu: ContentView
    {
        private View _menuView;
        public View MenuView
        {
            get
            { return _menuView; }
            set
            {
                _menuView = value;
                if (value != null)
                {
                    value.BindingContext = BindingContext;
                }
                OnPropertyChanged(nameof(MenuView));
            }
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null context is not pushed, so clearing this view's context leaves the menu's old
            // one in place.
            if(BindingContext !=null)
            {
                if(MenuView !=null)
                {
                    MenuView.BindingContext = BindingContext;
                }
            }
        }
    }
}
