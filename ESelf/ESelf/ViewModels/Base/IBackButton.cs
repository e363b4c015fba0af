namespace ESelf.ViewModels.Base
{
    /// <summary>
    /// A screen's own Back handler; its result is what the page's Back press returns.
    /// </summary>
    public interface IBackButton
    {
        bool BackButtonPressed();
    }
}
