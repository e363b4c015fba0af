/*
 * Page code-behind whose parameterless constructor loads the compiled XAML, while the report
 * constructor also binds a view model built from this page and the report.
 */
using ESelf.Models;
using ESelf.ViewModels.History;
using ESelf.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.History
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportView : ViewWithMenu
    {
        public ReportView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() loads the XAML controls before BindingContext is set, so the bindings
        /// attach to existing elements.
        /// </summary>
        public ReportView(Report target) : this()
        {
            BindingContext = new ReportViewModel(this, target);
        }
    }
}
