using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using System.Threading;
using ESelf.Host;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ESelf.Tests
{
    /// <summary>
    /// The backend stand-in in this process, and the app started as the phone stand-in starts
    /// it, on the host's own platform loop (one per test process).
    /// </summary>
    public static class Phone
    {
        public const string Api = "http://localhost:5080";
        private static readonly PlatformServices Platform;
        private static int s_user;

        static Phone()
        {
            Environment.SetEnvironmentVariable("ESELF_DATA", Path.Combine(Path.GetTempPath(), "eself-tests-" + Guid.NewGuid()));
            Environment.SetEnvironmentVariable("ESELF_ACCOUNTS", Path.Combine(Environment.GetEnvironmentVariable("ESELF_DATA") + "-accounts", "accounts.json"));
            ESelf.Server.Program.Build().StartAsync().GetAwaiter().GetResult();
            Platform = PlatformServices.Init();
            new Thread(() => Platform.Run(() => { })) { IsBackground = true }.Start();
        }

        /// <summary>A phone number no other test uses.</summary>
        public static string NewNumber() => "6001002" + Interlocked.Increment(ref s_user).ToString("D2");

        /// <summary>The last SMS code the sign-in stand-in sent.</summary>
        public static string LastSms { get; private set; }

        public static Screen Start(bool loggedIn = false)
        {
            var screen = new Screen(Platform);
            while (screen.Answer(false))
            {
            }
            screen.OnMain(() =>
            {
                Preferences.Clear();
                SecureStorage.RemoveAll();
                Preferences.Set("loggedIn", loggedIn);
                new App(new NativeBridge { Inbox = sms => LastSms = sms.Split(' ')[^1] }).SendStart();
                return true;
            });
            return screen;
        }

        /// <summary>
        /// A user who signed in and set PIN 1234 earlier, started again: the PIN screen.
        /// </summary>
        public static (Screen Screen, string User) StartSignedIn(string number = null)
        {
            var bridge = new NativeBridge { Inbox = sms => LastSms = sms.Split(' ')[^1] };
            number = "+48" + (number ?? NewNumber());
            bridge.RequestVerifyPhoneNumber(number, _ => { }, e => throw e);
            var user = bridge.GetUserCredentials(LastSms).GetAwaiter().GetResult();
            bridge.WriteUserProfile("Jan Kowalski", user + "@example.com").Wait();
            Call(HttpMethod.Post, "/api/user/pin", user, new { pin = "1234" });
            var screen = Start(loggedIn: true);
            SecureStorage.SetAsync("Storage.Pin", "1234").Wait();
            SecureStorage.SetAsync("Storage.PhoneNumber", number).Wait();
            screen.Shows("Zaloguj podając PIN");
            return (screen, user);
        }

        /// <summary>From the login screen to the SMS code screen with the number given.</summary>
        public static void RequestCode(this Screen screen, string number)
        {
            screen.Shows("Podaj numer telefonu");
            Assert.True(screen.Type(1, number));
            screen.Taps("Dalej");
            screen.Shows("Wprowadź kod z SMS");
        }

        /// <summary>Signs in with the code the SMS brought: the introduction screen.</summary>
        public static void SignIn(this Screen screen, string number)
        {
            screen.RequestCode(number);
            screen.EnterPin(LastSms);
            screen.Shows("Zrób błyskawiczne zakupy ONLINE");
        }

        /// <summary>A signed-in user unlocked with the PIN: the main screen, once the PIN screen has slid away.</summary>
        /// <remarks>
        /// Each slide ends by clearing every screen above the one it brought in, so a screen
        /// opened before the slide ends is cleared away with it.
        /// </remarks>
        public static (Screen Screen, string User) StartUnlocked()
        {
            var (screen, user) = StartSignedIn();
            screen.EnterPin("1234");
            screen.Shows("kliknij TU");
            screen.Leaves("Zaloguj podając PIN");
            return (screen, user);
        }

        /// <summary>A signed-in user unlocked, on the token screen once the main screen has slid away.</summary>
        public static (Screen Screen, string User, string Token) OpenToken()
        {
            var (screen, user) = StartUnlocked();
            screen.Taps("fingerprint_and_circle");
            screen.Shows("Twój TOKEN:");
            screen.Leaves("fingerprint_and_circle");
            var token = Token(screen.Shows("-"));
            Assert.Matches("^\\d{6}$", token);
            return (screen, user, token);
        }

        public static object ShopRequest(string token, string kind, params string[] fields) => new
        {
            token,
            transactionType = kind,
            shop = new { name = "Sklep Testowy", wwwAddress = "sklep.example", rodoEmail = "rodo@sklep.example" },
            fields,
            wwwPrivacyPolicy = "sklep.example/polityka",
            wwwRegulations = "sklep.example/regulamin",
            rodoClause = "Zgoda na newsletter"
        };

        /// <summary>The request screen, once the token screen has slid away.</summary>
        public static string ShowsRequest(this Screen screen, string kind = "shopping")
        {
            screen.Shows(kind == "shopping" ? "UDOSTĘPNIENIE DANYCH DO ZAKUPU" : "WYSYŁKA NEWSLETTERA");
            return screen.Leaves("Twój TOKEN:");
        }

        /// <summary>The shop asks for the fields with the token; the user accepts with the PIN: the confirmation.</summary>
        public static string AcceptRequest(this Screen screen, string token, string kind, params string[] fields)
        {
            Assert.Equal(System.Net.HttpStatusCode.Accepted, Call(HttpMethod.Post, "/api/shop/requests", null, ShopRequest(token, kind, fields)).StatusCode);
            screen.ShowsRequest(kind);
            screen.EnterPin("1234");
            screen.Taps("accept_icon");
            return screen.Shows("POTWIERDZENIE");
        }

        /// <summary>Types VALUE into the first entry whose placeholder reads PLACEHOLDER.</summary>
        public static void Fill(this Screen screen, string placeholder, string value)
        {
            var entry = Regex.Match(screen.Render(), $"^<(\\d+)> {placeholder}:", RegexOptions.Multiline);
            Assert.True(entry.Success && screen.Type(int.Parse(entry.Groups[1].Value), value), $"no entry '{placeholder}'");
        }

        /// <summary>Types the PIN into the four boxes.</summary>
        public static void EnterPin(this Screen screen, string pin, int firstBox = 1)
        {
            for (var i = 0; i < pin.Length; i++)
                Assert.True(screen.Type(firstBox + i, pin[i].ToString()));
        }

        /// <summary>Taps TEXT as soon as it can be tapped.</summary>
        public static void Taps(this Screen screen, string text)
        {
            var tapped = screen.Tap(text);
            for (var i = 0; i < 100 && !tapped; i++)
            {
                Thread.Sleep(200);
                tapped = screen.Tap(text);
            }
            Assert.True(tapped, $"'{text}' can't be tapped:\n{screen.Render()}");
        }

        /// <summary>
        /// Taps TEXT until the screen shows what the tap leads to; a busy screen ignores a tap.
        /// </summary>
        public static string Taps(this Screen screen, string text, string then) =>
            screen.Taps(text, shown => shown.Contains(then), $"'{then}' not on the screen");

        /// <summary>Taps TEXT until the screen no longer shows GONE.</summary>
        public static string TapsAway(this Screen screen, string text, string gone) =>
            screen.Taps(text, shown => !shown.Contains(gone), $"'{gone}' stays on the screen");

        /// <summary>
        /// Taps TEXT until UNTIL holds, then waits as a user reads the new screen: the slide that
        /// brought it in clears, when it ends, any screen opened above it.
        /// </summary>
        private static string Taps(this Screen screen, string text, Func<string, bool> until, string failure)
        {
            for (var i = 0; i < 20; i++)
            {
                screen.Tap(text);
                for (var wait = 0; wait < 15; wait++)
                {
                    Thread.Sleep(200);
                    var shown = screen.Render();
                    if (until(shown))
                    {
                        Thread.Sleep(1000);
                        return shown;
                    }
                }
            }
            Assert.Fail($"{failure}:\n{screen.Render()}");
            return null;
        }

        /// <summary>Waits until the screen no longer shows TEXT.</summary>
        public static string Leaves(this Screen screen, string text)
        {
            for (var i = 0; i < 100; i++)
            {
                var shown = screen.Render();
                if (!shown.Contains(text))
                    return shown;
                Thread.Sleep(200);
            }
            Assert.Fail($"'{text}' stays on the screen:\n{screen.Render()}");
            return null;
        }

        public static string Shows(this Screen screen, string text)
        {
            var shown = screen.WaitFor(text);
            Assert.True(shown != null, $"'{text}' not on the screen:\n{screen.Render()}");
            return shown;
        }

        public static string Token(string screen) => Regex.Match(screen, "^(\\d{3})-(\\d{3})\\s*$", RegexOptions.Multiline) is { Success: true } m
            ? m.Groups[1].Value + m.Groups[2].Value
            : null;

        /// <summary>What the server holds for the user at PATH.</summary>
        public static System.Text.Json.JsonElement Get(string path, string user) =>
            System.Text.Json.JsonDocument.Parse(Call(HttpMethod.Get, path, user).Content.ReadAsStringAsync().Result).RootElement;

        public static HttpResponseMessage Call(HttpMethod method, string path, string user, object body = null)
        {
            using var client = new HttpClient { BaseAddress = new Uri(Api) };
            var request = new HttpRequestMessage(method, path);
            if (user != null)
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", user);
            if (body != null)
                request.Content = JsonContent.Create(body);
            return client.Send(request);
        }
    }
}
