using System;
using System.IO;
using System.Threading;
using ESelf.Host;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ESelf.Tests
{
    /// <summary>
    /// The app started as the phone stand-in starts it, on the host's own platform loop (one per
    /// test process), with the preferences of the test.
    /// </summary>
    public static class Phone
    {
        private static readonly PlatformServices Platform;

        static Phone()
        {
            Environment.SetEnvironmentVariable("ESELF_DATA", Path.Combine(Path.GetTempPath(), "eself-tests-" + Guid.NewGuid()));
            Platform = PlatformServices.Init();
            new Thread(() => Platform.Run(() => { })) { IsBackground = true }.Start();
        }

        public static Screen Start(bool loggedIn = false)
        {
            var screen = new Screen(Platform);
            screen.OnMain(() =>
            {
                Preferences.Clear();
                SecureStorage.RemoveAll();
                Preferences.Set("loggedIn", loggedIn);
                new App(new NativeBridge()).SendStart();
                return true;
            });
            return screen;
        }

        public static string Shows(this Screen screen, string text)
        {
            var shown = screen.WaitFor(text);
            Assert.True(shown != null, $"'{text}' not on the screen:\n{screen.Render()}");
            return shown;
        }
    }
}
