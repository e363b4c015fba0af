/*
 * Hosts one MainPage inside a NavigationPage and picks its first view from the "loggedIn"
 * preference. OnSleep stamps a deadline in the SleepController. OnResume reruns OnStart once that
 * deadline has passed, and because Feed and Expired both set RefreshApp, that rerun rebuilds the
 * page tree. Other code reaches the ServicesProvider and Bridge owned here through the static
 * Current.
 */
using ESelf.Configuration;
using ESelf.Models;
using ESelf.Services;
using ESelf.Services.Factory;
using ESelf.Views;
using ESelf.Views.Onboarding;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf
{
    public partial class App : Application
    {
        public NavigationPage Navigation => MainPage as NavigationPage;

        public MainPage CurrentPage { get; private set; }
        private readonly SleepController _sleepController = new SleepController();
        public ServicesProvider ServicesProvider { get; } = new ServicesProvider();

        public HeaderTextVisibleController HeaderTextVisibleController { get; }
        public INativeBridge Bridge { get; }

        public App(INativeBridge bridge)
        {
            Bridge = bridge;
            InitializeComponent();
            HeaderTextVisibleController = new HeaderTextVisibleController();
            CurrentPage = new MainPage();
            MainPage = new NavigationPage(CurrentPage);
        }

        protected override void OnStart()
        {
            // This is false on the first start, so the page built in the constructor is kept.
            // After any sleep it is true, and Feed pushes the deadline forward again.
            if (_sleepController.RefreshApp)
            {
                _sleepController.Feed();
                CurrentPage = new MainPage();
                MainPage = new NavigationPage(CurrentPage);
            }

            if (Preferences.Get("loggedIn", false))
            {
                CurrentPage.InsertContent(new OnboardingLoginWithPinView());
            }
            else
            {
                CurrentPage.InsertContent(new LoginView());
            }

            Bridge.SetRegularBackground();
            AppCenter.Start(ServicesProvider.ResolveType<IConfigurationManager>().Appcenter,
                typeof(Analytics), typeof(Crashes));
        }

        protected override void OnSleep()
        {
            _sleepController.Feed();
        }

        protected override void OnResume()
        {
            // Sleeping at time t sets the deadline to t+300 s. Resuming at t+240 s keeps the
            // current screen, while resuming at t+360 s reruns OnStart.
            if (_sleepController.Expired())
            {
                OnStart();
            }
        }

        public static App Current => Application.Current as App;
    }
}
