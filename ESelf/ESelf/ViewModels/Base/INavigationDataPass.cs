namespace ESelf.ViewModels.Base
{
    /// <summary>
    /// A screen that takes data handed back by the screen navigated away from.
    /// </summary>
    public interface INavigationDataPass
    {
        void SetData(object data);
    }
}
