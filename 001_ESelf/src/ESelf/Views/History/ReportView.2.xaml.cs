using ESelf.Models;
using ESelf.ViewModels.History;
using ESelf.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.History
{
    public partial class ReportView : ViewWithMenu
    {
    }
}
