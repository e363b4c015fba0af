/*
 * Opens the history list by sliding it in from the right, but only when the personal data service
 * reports that history exists. Otherwise it leaves the view where it is and sets
 * DisplayHistoryEmptyMessage on the shared data state, which lets bound UI show an empty-history
 * message.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Main;
using ESelf.Views.History;
using ESelf.Views.Profiles;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using ListView = ESelf.Views.History.ListView;

namespace ESelf.Commands.Navigation
{
    public class NavigateToHistoryCommand : SlideFromRightCommand<ContentView, ListView>
    {
        private readonly DataStateInformtion _dataStateInformation;
        private readonly IPersonalDataService _personalDataService;

        public NavigateToHistoryCommand(ContentView view, BaseViewModel baseViewModel, DataStateInformtion dataStateInformation, IPersonalDataService personalDataService)
            : base(view, baseViewModel)
        {
            this._dataStateInformation = dataStateInformation;
            this._personalDataService = personalDataService;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            // No busy guard runs before this await. The base applies its own check only when
            // history exists.
            if (!await _personalDataService.GetHistoryExist())
            {
                _dataStateInformation.DisplayHistoryEmptyMessage = true;
            }
            else
            {
                await base.ExecuteAsync(parameter);
            }
        }
    }
}
