using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalroTo.Views.Profiles
{

    public partial class ListView : DalroTo.Views.Base.ViewWithMenu
    {
        private void __InitComponentRuntime()
        {
            // Load the layout first, because the named controls exist only afterwards and the
            // lookups below would find nothing.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ListView));
            listView = this.FindByName<DalroTo.Views.Base.ViewWithMenu>("listView");
            carouselView = this.FindByName<CarouselView>("carouselView");
            indicatorView = this.FindByName<IndicatorView>("indicatorView");
        }
    }
}
