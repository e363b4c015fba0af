/*
 * Drives the sign-in flows through the Phone test driver: phone number entry, SMS code, the name
 * and e-mail step for new users, PIN creation and entry, forgotten PIN, and logging out. Each test
 * starts its own screen, usually with a fresh number from Phone.NewNumber, so no test depends on
 * another. Results are checked in three places: the rendered screen text, the server through
 * PinOnServer, and local Preferences or SecureStorage.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using Xamarin.Essentials;
using Xunit;

namespace ESelf.Tests
{
    public class SignInTests
    {
        /// <summary>
        /// Sends a GET to /api/user/pin as the given user and blocks on .Result for the body.
        /// Callers check that the new PIN appears in it with Contains, not with an exact match.
        /// </summary>
        private static string PinOnServer(string user) =>
            Phone.Call(HttpMethod.Get, "/api/user/pin", user).Content.ReadAsStringAsync().Result;

        [Fact]
        public void SmsCodeSignsIn()
        {
            Phone.Start().SignIn(Phone.NewNumber());
        }

        [Fact]
        public void NumberImpossibleForCountryKeepsNextDisabled()
        {
            var screen = Phone.Start();
            screen.Shows("Podaj numer telefonu");

            // Five digits are not a possible number for the default country, so the Dalej button
            // must stay disabled.
            screen.Type(1, "12345");
            Assert.Contains("[#2 Dalej] (disabled)", screen.Render());
            // The Type call must return true here, and the button must still render disabled after
            // the extra characters.
            Assert.True(screen.Type(1, "--"));

            Assert.Contains("[#2 Dalej] (disabled)", screen.Render());
        }

        [Fact]
        public void WrongSmsCodeIsRefused()
        {
            var screen = Phone.Start();
            screen.RequestCode(Phone.NewNumber());

            // Picks a code that always differs from the real one: if the SMS held 000000 it enters
            // 111111, otherwise it enters 000000.
            screen.EnterPin(Phone.LastSms == "000000" ? "111111" : "000000");

            var shown = screen.Shows("Wprowadzony kod jest nieprawidłowy!");
            Assert.Contains("Nieprawidłowy kod, wprowadź ponownie!", shown);
        }

        [Fact]
        public void CodeCanBeSentAgainAfterCooldown()
        {
            var screen = Phone.Start();
            screen.RequestCode(Phone.NewNumber());
            var first = Phone.LastSms;
            screen.Shows("Przed ponownym przesłaniem odczekaj");

            // Waits 30 seconds so the resend cooldown can pass before Wyślij ponownie is tapped.
            Thread.Sleep(30000);
            screen.Taps("Wyślij ponownie");

            // After the resend the wait notice shows again, and LastSms must hold a code different
            // from the first one.
            screen.Shows("Przed ponownym przesłaniem odczekaj");
            Assert.NotEqual(first, Phone.LastSms);
        }

        [Fact]
        public void NewUserGivesNameAndMailThenCreatesPin()
        {
            var screen = Phone.Start();
            var number = Phone.NewNumber();
            screen.SignIn(number);
            screen.Taps("Dalej");
            screen.Shows("Podaj swoje imię");

            screen.Type(1, "Jan");
            // The partial address jan@ must bring up the e-mail error and keep Zatwierdź disabled.
            screen.Type(2, "jan@");
            var shown = screen.Render();
            Assert.Contains("Wprowadź poprawny adres E-Mail!", shown);
            Assert.Contains("Zatwierdź] (disabled)", shown);
            // Adding the number to the address makes it unique for each run.
            screen.Type(2, "jan" + number + "@example.com");
            screen.Taps("Zatwierdź");
            screen.Shows("Podaj nowy PIN");
            screen.EnterPin("4321");
            screen.Taps("Zatwierdź");

            screen.Shows("Zaloguj podając PIN");
            Assert.Contains("4321", PinOnServer("user48" + number));
            Assert.True(Preferences.Get("loggedIn", false));
        }

        [Fact]
        public void ReturningUserOnNewDeviceGoesToPin()
        {
            var number = Phone.NewNumber();
            Phone.StartSignedIn(number);
            // Deletes the ESELF_DATA directory recursively, so the next Start runs without the
            // local data the signed-in session left behind.
            Directory.Delete(Environment.GetEnvironmentVariable("ESELF_DATA"), true);
            var screen = Phone.Start();

            screen.SignIn(number);
            screen.Taps("Dalej");

            screen.Shows("Zaloguj podając PIN");
        }

        [Fact]
        public void WrongPinIsRefused()
        {
            var (screen, _) = Phone.StartSignedIn();

            screen.EnterPin("9999");

            var shown = screen.Shows("Wprowadzony PIN jest nieprawidłowy!");
            Assert.Contains("<1> : \n", shown);
            Assert.DoesNotContain("kliknij TU", shown);
        }

        [Fact]
        public void ForgottenPinIsSetAgain()
        {
            var number = Phone.NewNumber();
            var (screen, user) = Phone.StartSignedIn(number);

            // Going through the SMS sign-in again with the same number leads straight to setting a
            // new PIN.
            screen.Taps("Nie pamiętam PIN");
            screen.SignIn(number);
            screen.Taps("Dalej");
            screen.Shows("Podaj nowy PIN");
            screen.EnterPin("5678");
            screen.Taps("Zatwierdź");

            screen.Shows("Zaloguj podając PIN");
            Assert.Contains("5678", PinOnServer(user));
        }

        [Fact]
        public void OtherUserCanSignInAfterLogOut()
        {
            var (screen, _) = Phone.StartSignedIn();

            screen.Taps("Zaloguj / Zarejestruj innego użytkownika");
            screen.Shows("Podaj numer telefonu");
            screen.Taps("Wyloguj");

            // Pauses briefly after Wyloguj before checking that the Storage.Pin entry in
            // SecureStorage reads as null.
            Thread.Sleep(200);
            Assert.Null(SecureStorage.GetAsync("Storage.Pin").Result);
            screen.SignIn(Phone.NewNumber());
        }
    }
}
