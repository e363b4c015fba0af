namespace ESelf.Services
{
    /// <summary>
    /// What the platform hands to App: the Firebase client plus the few native calls the shared
    /// code makes.
    /// </summary>
    public interface INativeBridge : IFirebaseClient
    {
        void HideKeyboard();

        void SetRegularBackground();
    }
}
