/*
 * Xamarin.Forms page whose XAML-built controls are bound to a view model created from the page and
 * a given report.
 */
using ESelf.ViewModels.History;
using ESelf.Models;
using ESelf.Views.Base;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.History
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportDeletionView : ViewWithMenu
    {
        public ReportDeletionView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chaining to the parameterless constructor builds the XAML controls before the view model
        /// is assigned as binding context.
        /// </summary>
        public ReportDeletionView(Report target) : this()
        {
            BindingContext = new ReportDeletionViewModel(this, target);
        }
    }
}
