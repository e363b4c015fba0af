/*
 * The profile to delete, with commands to go back to it or to delete it and leave.
 */
using System.Windows.Input;
using ESelf.Models;

namespace ESelf.ViewModels.Profiles
{
    public interface IDeletionViewModel
    {
        UserProfile Profile { get; }

        ICommand NavigateToProfileCommand { get; }

        ICommand DeleteProfileAndNavigateCommand { get; }
    }
}
