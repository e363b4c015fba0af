using ESelf.ViewModels.Request;
using ESelfMobileApp.Tools;
using Xamarin.Forms;

namespace ESelf.Views.Request
{
    public partial class NewsletterAcceptanceView : Base.ViewWithMenu
    {
        partial void OnBind()
        {
			// Each bind replaces the binding context with a new view model holding this page's
			// scroll view.
			this.BindingContext = new NewsletterAcceptanceViewModel(this.scrollView);
        }
    }
}
