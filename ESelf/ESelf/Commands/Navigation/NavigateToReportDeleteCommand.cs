/*
 * Slides a ReportDeletionView in from the left for the Report passed as the command parameter.
 * Execute keeps the report through a weak reference and delegates to the base. The base builds the
 * view through CreateTarget.
 */
using ESelf.Models;
using ESelf.ViewModels.Base;
using System;
using Xamarin.Forms;
using ListView = ESelf.Views.History.ListView;
using View = ESelf.Views.History.ReportDeletionView;

namespace ESelf.Commands.Navigation
{
    public class NavigateToReportDeleteCommand : SlideFromLeftCommand<ContentView, View>
    {
        private WeakReference<Report> _report;

        public NavigateToReportDeleteCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        {
            this._targetPageCreator = this.CreateTarget;
        }

        private View CreateTarget()
        {
            // Returns null if the report has been collected since Execute stored it.
            if (this._report.TryGetTarget(out var report))
            {
                return new View(report);
            }

            return null;
        }

        public override void Execute(object parameter)
        {
            // A parameter that is not a Report is ignored, so no navigation happens.
            if (parameter is Report report)
            {
                this._report = new WeakReference<Report>(report);
                base.Execute(parameter);
            }
        }
    }
}
