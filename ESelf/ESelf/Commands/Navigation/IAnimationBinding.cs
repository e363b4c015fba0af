using System.Threading.Tasks;

namespace ESelf.Commands.Navigation
{
    /// <summary>
    /// A view that does its own work before and after a navigation animation.
    /// </summary>
    public interface IAnimationBinding
    {
        Task BeforeAnimation();

        Task AfterAnimation();
    }
}
