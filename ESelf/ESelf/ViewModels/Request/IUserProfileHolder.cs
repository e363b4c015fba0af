/*
 * A view model holding one settable profile, besides the base busy and status members.
 */
using ESelf.Models;
using ESelf.ViewModels.Base;

namespace ESelf.ViewModels.Request
{
    public interface IUserProfileHolder : IBaseViewModel
    {
        UserProfile Profile { get; set; }
    }
}
