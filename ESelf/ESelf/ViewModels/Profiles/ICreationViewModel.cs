/*
 * The profile being created, with commands to go back to the profiles list or to create it and
 * leave.
 */
using System.Windows.Input;
using ESelf.Models;

namespace ESelf.ViewModels.Profiles
{
    public interface ICreationViewModel
    {
        UserProfile Profile { get; }

        ICommand NavigateToProfilesCommand { get; }

        ICommand CreateProfileAndNavigateCommand { get; }
    }
}
