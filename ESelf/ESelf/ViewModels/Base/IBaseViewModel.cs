/*
 * A busy flag and a setter for a Community Toolkit LayoutState.
 */
using Xamarin.CommunityToolkit.UI.Views;

namespace ESelf.ViewModels.Base
{
    public interface IBaseViewModel
    {
        bool IsBusy { get; set; }

        void SetOperationStatus(LayoutState state);
    }
}
