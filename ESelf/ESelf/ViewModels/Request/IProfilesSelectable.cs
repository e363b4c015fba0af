/*
 * A list of profiles and the chosen one, held both as an index and as an item, besides the base
 * busy and status members.
 */
using System.Collections.ObjectModel;
using ESelf.Models;
using ESelf.ViewModels.Base;

namespace ESelf.ViewModels.Request
{
    public interface IProfilesSelectable : IBaseViewModel
    {
        int CurrentProfileIndex { get; set; }

        UserProfile CurrentProfile { get; set; }

        ObservableCollection<UserProfile> Profiles { get; }
    }
}
