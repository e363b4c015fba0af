using Xamarin.Forms;
using ESelf.ViewModels.Request;
using ESelf.Views.Base;

namespace ESelf.Views.Request
{
    /// <summary>
    /// Page view for shopping acceptance, takes parameter of type [<see cref="ShoppingAcceptanceViewModel"/>]
    /// </summary>
    public partial class ShoppingAcceptanceView : ViewWithMenu
    {
    }
}
