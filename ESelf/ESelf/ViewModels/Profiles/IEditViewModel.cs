/*
 * The profile being edited, with commands to go back to the list, to save and leave, or to move on
 * to deletion.
 */
using System.Windows.Input;
using ESelf.Models;

namespace ESelf.ViewModels.Profiles
{
    public interface IEditViewModel
    {
        UserProfile Profile { get; }

        ICommand NavigateToProfilesCommand { get; }

        ICommand UpdateProfileAndNavigateCommand { get; }

        ICommand NavigateToProfileDeletionCommand { get; }
    }
}
