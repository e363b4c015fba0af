/*
 * Hides the shared header text, loads the XAML page, and binds a confirmation view model built
 * from a newsletter model when one is given.
 */
using ESelf.ViewModels.Request;
using ESelf.Models;
using Xamarin.Forms.Xaml;
namespace ESelf.Views.Request
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewsletterConfirmationView : Base.ViewWithMenu
	{
		public NewsletterConfirmationView()
		{
			App.Current.HeaderTextVisibleController.Visible = false;
            InitializeComponent();
		}
		/// <summary>
		/// Chaining to this() loads the XAML before the binding context is set.
		/// </summary>
		public NewsletterConfirmationView(NewsletterProfileAndDtoModel dto) : this()
		{
			BindingContext = new NewsletterConfirmationViewModel(this,dto);
		}
	}
}
