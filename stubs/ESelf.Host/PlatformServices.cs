// Stand-in for the Xamarin.Forms Android platform: one main-thread loop that runs
// BeginInvokeOnMainThread work, timers and the animation ticker, the system resources, and the
// lifecycle effects raised as views enter and leave the page.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ESelf.Host
{
    /// <summary>
    /// Runs all main-thread work from one queue on the thread that calls Run.
    /// BeginInvokeOnMainThread, the synchronization context's posts, timers and ticker frames all
    /// add to that queue, and whenever it drains, lifecycle effects are raised and Idle fires. Init
    /// installs the services as Device.PlatformServices and must come before Run.
    /// </summary>
    public sealed class PlatformServices : IPlatformServices
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly HashSet<Element> _loaded = new HashSet<Element>();
        private Thread _mainThread;

        /// <summary>Raised on the main thread after each piece of work, once the page settled.</summary>
        public event Action Idle;

        public static PlatformServices Init()
        {
            var services = new PlatformServices();
            Device.PlatformServices = services;
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            return services;
        }

        /// <summary>Runs the loop on this thread until Quit.</summary>
        public void Run(Action start)
        {
            _mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(this));
            _queue.Add(start);
            foreach (var work in _queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine("Unhandled: " + exception);
                }
                if (_queue.Count == 0)
                {
                    RaiseLifecycle();
                    Idle?.Invoke();
                }
            }
        }

        public void Quit() => _queue.CompleteAdding();

        public bool IsInvokeRequired => Thread.CurrentThread != _mainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// The theme is always Light here, whatever the device's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            if (!_queue.IsAddingCompleted)
                _queue.Add(action);
        }

        public Ticker CreateTicker() => new LoopTicker(this);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => input.GetHashCode().ToString("x");

        /// <summary>
        /// This gives the hex of string.GetHashCode, not an MD5 digest, so the value also differs
        /// from one run of the process to the next.
        /// </summary>
        public string GetMD5Hash(string input) => GetHash(input);

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 12,
            NamedSize.Large => 22,
            NamedSize.Title => 24,
            _ => 14
        };

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// The cancellation token is ignored here.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            new HttpClient().GetStreamAsync(uri);

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage(Path.Combine(Path.GetTempPath(), "eself-image-cache"));

        public void OpenUriAction(Uri uri) => Console.WriteLine("OPEN " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication() => Quit();

        /// <summary>
        /// Every native view measures 100 by 20 here, whatever the view and constraints, unlike
        /// Android, which measures the native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 20));

        /// <summary>
        /// Raises Loaded on the lifecycle effects of views that entered the page since the last
        /// call, and Unloaded on those that left it.
        /// </summary>
        private void RaiseLifecycle()
        {
            var present = new HashSet<Element>(ScreenTree.Walk(ScreenTree.Roots()));
            foreach (var element in _loaded.Where(e => !present.Contains(e)).ToList())
            {
                _loaded.Remove(element);
                foreach (var effect in ((VisualElement)element).Effects.OfType<LifecycleEffect>())
                    effect.RaiseUnloadedEvent(element);
            }
            foreach (var element in present.OfType<VisualElement>().Where(e => e.Effects.OfType<LifecycleEffect>().Any()))
            {
                if (_loaded.Add(element))
                    foreach (var effect in element.Effects.OfType<LifecycleEffect>().ToList())
                        effect.RaiseLoadedEvent(element);
            }
        }

        private sealed class LoopTicker : Ticker
        {
            private readonly PlatformServices _services;
            private Timer _timer;

            public LoopTicker(PlatformServices services) => _services = services;

            protected override void EnableTimer() =>
                _timer = new Timer(_ => _services.BeginInvokeOnMainThread(() => SendSignals(16)), null, 16, 16);

            protected override void DisableTimer() => _timer?.Dispose();
        }

        private sealed class MainThreadContext : SynchronizationContext
        {
            private readonly PlatformServices _services;

            public MainThreadContext(PlatformServices services) => _services = services;

            public override void Post(SendOrPostCallback d, object state) => _services.BeginInvokeOnMainThread(() => d(state));
        }

        /// <summary>The image cache's store: a folder.</summary>
        private sealed class FolderStorage : IIsolatedStorageFile
        {
            private readonly string _root;

            public FolderStorage(string root) => _root = root;

            private string Full(string path) => Path.Combine(_root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTime(Full(path)));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        private sealed class SystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// This returns an empty dictionary, so the platform's system styles are not defined
            /// here.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
