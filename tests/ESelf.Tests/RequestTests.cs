/*
 * Exercises shop requests end to end. Each test posts to /api/shop/requests, with no bearer, as
 * the shop would, using the six-digit token read off the phone's token screen. It then drives the
 * request screen: cancel the token, accept, decline, type a wrong PIN, or pick, create and delete
 * profiles. The outcome is judged both from the render and from /api/reports and /api/profiles on
 * the server. A request post that returns Accepted must come before the request screen can be
 * expected.
 */
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ESelf.Tests
{
    public class RequestTests
    {
        /// <summary>
        /// Only the status code is returned; a token the server no longer knows gives NotFound.
        /// </summary>
        private static HttpStatusCode Send(string token, string kind, params string[] fields) =>
            Phone.Call(HttpMethod.Post, "/api/shop/requests", null, Phone.ShopRequest(token, kind, fields)).StatusCode;

        [Fact]
        public void TappedTokenIsCancelled()
        {
            var (screen, _, token) = Phone.OpenToken();

            // Tapping the token text itself closes the token screen and returns to the main one.
            screen.TapsAway("Twój TOKEN:", "Twój TOKEN:");

            Assert.Contains("kliknij TU", screen.Render());
            Assert.Equal(HttpStatusCode.NotFound, Send(token, "shopping", "tel"));
        }

        [Fact]
        public void NewsletterRequestIsAccepted()
        {
            var (screen, user, token) = Phone.OpenToken();

            var shown = screen.AcceptRequest(token, "newsletter", "tel");

            Assert.Contains("NATYCHMIAST PO ZGŁOSZENIU", shown);
            // The first report stored for the user records the request kind as reportType.
            Assert.Equal("newsletter", Phone.Get("/api/reports", user)[0].GetProperty("reportType").GetString());
        }

        [Fact]
        public void DeclinedRequestLeavesNoReport()
        {
            var (screen, user, token) = Phone.OpenToken();
            Assert.Equal(HttpStatusCode.Accepted, Send(token, "shopping", "tel"));
            screen.ShowsRequest();

            // Declining must bring back the main screen and leave no report at all.
            screen.TapsAway("decline_icon", "UDOSTĘPNIENIE DANYCH DO ZAKUPU");

            Assert.Contains("kliknij TU", screen.Render());
            Assert.Equal(0, Phone.Get("/api/reports", user).GetArrayLength());
        }

        [Fact]
        public void WrongPinKeepsRequestOpen()
        {
            var (screen, user, token) = Phone.OpenToken();
            Assert.Equal(HttpStatusCode.Accepted, Send(token, "shopping", "tel"));
            screen.ShowsRequest();

            screen.EnterPin("9999");
            // A single Tap without a wait: the wrong PIN keeps the request screen, so Taps would
            // have no new screen to wait for.
            screen.Tap("accept_icon");

            // The wrong PIN empties the first PIN box, rendered as entry 1 with nothing after the
            // colon.
            var shown = screen.Shows("<1> : \n");
            Assert.Contains("UDOSTĘPNIENIE DANYCH DO ZAKUPU", shown);
            Assert.Equal(0, Phone.Get("/api/reports", user).GetArrayLength());
        }

        [Fact]
        public void RequestRefusedByServerIsNotConfirmed()
        {
            var (screen, user, token) = Phone.OpenToken();
            // This profile has only a first name, enough for given-name; ShowsRequest must then
            // show Praca as the chosen profile.
            Phone.Call(HttpMethod.Post, "/api/profiles", user, new { name = "Praca", firstName = "Jan" });
            Assert.Equal(HttpStatusCode.Accepted, Send(token, "shopping", "given-name"));
            Assert.Contains("Praca", screen.ShowsRequest());
            // Deleting that profile on the server after the screen has chosen it must make the
            // accept fail.
            Phone.Call(HttpMethod.Delete, "/api/profiles/" + Phone.Get("/api/profiles", user)[1].GetProperty("id").GetInt32(), user);

            screen.EnterPin("1234");
            screen.Taps("accept_icon");
            screen.Leaves("Odszyfrowywanie sejfu..");
            // After the decrypting message goes, the 3 s pause gives any late confirmation time to
            // appear before the asserts.
            System.Threading.Thread.Sleep(3000);

            var shown = screen.Render();
            Assert.DoesNotContain("POTWIERDZENIE", shown);
            Assert.Contains("UDOSTĘPNIENIE DANYCH DO ZAKUPU", shown);
            Assert.Equal(0, Phone.Get("/api/reports", user).GetArrayLength());
        }

        /// <summary>The number of the n-th button reading TEXT, as "#N".</summary>
        private static string Nth(string shown, string text, int n) =>
            "#" + System.Text.RegularExpressions.Regex.Matches(shown, $"\\[#(\\d+) {text}\\]")[n - 1].Groups[1].Value;

        [Fact]
        public void ProfilePickedForRequestMustHoldRequestedFields()
        {
            var (screen, user, token) = Phone.OpenToken();
            Phone.Call(HttpMethod.Post, "/api/profiles", user, new { name = "Praca", firstName = "Jan", email = "jan@example.com" });
            // The request needs both the first name and the e-mail, which Praca holds.
            Assert.Equal(HttpStatusCode.Accepted, Send(token, "shopping", "given-name", "email"));
            Assert.Contains("Praca", screen.ShowsRequest());

            screen.Taps("Wybierz inny profil", "Użyj tego profilu");
            // The first use button belongs to Główny; the test expects accept to be disabled with
            // it, as it lacks a requested field.
            screen.TapsAway(Nth(screen.Render(), "Użyj tego profilu", 1), "Użyj tego profilu");
            var shown = screen.Shows("Główny");
            Assert.Contains("accept_icon) (disabled)", shown);

            screen.Taps("Wybierz inny profil", "Użyj tego profilu");
            // The second use button picks Praca, and accepting with the PIN then reaches
            // POTWIERDZENIE.
            screen.TapsAway(Nth(screen.Render(), "Użyj tego profilu", 2), "Użyj tego profilu");
            screen.Shows("Praca");
            screen.EnterPin("1234");
            screen.Taps("accept_icon", "POTWIERDZENIE");

            // The report stores the e-mail taken from Praca, the profile picked.
            Assert.Equal("jan@example.com", Phone.Get("/api/reports", user)[0].GetProperty("email").GetString());
        }
    
        [Fact]
        public void ProfileIsCreatedInsideRequest()
        {
            var (screen, user, token) = Phone.OpenToken();
            Assert.Equal(HttpStatusCode.Accepted, Send(token, "shopping", "given-name"));
            screen.ShowsRequest();
            // The profile picker is reached from the request, and its DODAJ opens the same form as
            // the profile list.
            screen.Taps("Wybierz inny profil", "DODAJ");

            screen.Taps("DODAJ", "> NAZWA PROFILU:");
            // As a user reads the form: the list behind it reloads meanwhile, and a busy list
            // would skip the save.
            System.Threading.Thread.Sleep(1500);
            screen.Fill("NAZWA PROFILU", "Dom");
            screen.Fill("IMIĘ", "Ewa");
            screen.Fill("E-MAIL", "ewa@example.com");
            screen.TapsAway("accept_icon", "> NAZWA PROFILU:");

            // Back in the picker, the new Ewa card must offer its own use button.
            Assert.Contains("Użyj tego profilu", screen.Shows("Ewa"));
            // The server now holds the main profile plus the one added from the request.
            Assert.Equal(2, Phone.Get("/api/profiles", user).GetArrayLength());
        }

        [Fact]
        public void ProfileIsDeletedInsideRequest()
        {
            var (screen, user, token) = Phone.OpenToken();
            Phone.Call(HttpMethod.Post, "/api/profiles", user, new { name = "Dom", firstName = "Ewa", email = "ewa@example.com" });
            Assert.Equal(HttpStatusCode.Accepted, Send(token, "shopping", "given-name"));
            screen.ShowsRequest();
            screen.Taps("Wybierz inny profil", "Użyj tego profilu");

            // As a user finds the card and reads the panel: the list behind them reloads meanwhile,
            // and a busy list skips the tap.
            System.Threading.Thread.Sleep(1500);
            // This takes the button number right after the Dom card's name line: a render holding
            // NAZWA PROFILU, Dom and then #7: gives #7, which opens that card's form.
            var edit = Regex.Match(screen.Shows("ewa@example.com"), "NAZWA PROFILU\nDom\n(#\\d+):").Groups[1].Value;
            screen.Taps(edit, "> IMIĘ: Ewa");
            Assert.Contains("NAZWA PROFILU\nDom", screen.Taps("Usuń profil", "USUŃ PROFIL"));
            // The same pause comes before the delete dialog is confirmed.
            System.Threading.Thread.Sleep(1500);
            screen.TapsAway("accept_icon", "USUŃ PROFIL");

            screen.Leaves("ewa@example.com");
            var profiles = Phone.Get("/api/profiles", user);
            Assert.Equal(1, profiles.GetArrayLength());
            // Only the main profile, Główny, survives on the server.
            Assert.Equal("Główny", profiles[0].GetProperty("name").GetString());
        }

        [Fact]
        public void MainScreenPromptOpensFirstProfile()
        {
            var (screen, user) = Phone.StartUnlocked();

            // The main screen's long prompt opens the main profile's form directly, as shown by
            // its IMIĘ entry.
            screen.Taps("Aby robić błyskawiczne zakupy ONLINE kliknij TU i uzupełnij swoje dane", "> IMIĘ:");
            screen.Fill("IMIĘ", "Anna");
            screen.Fill("E-MAIL", "anna@example.com");

            Assert.Contains("Anna", screen.TapsAway("accept_icon", "> IMIĘ:"));
            // The main profile is first in the server's list, and the e-mail typed on screen must
            // be saved there.
            var main = Phone.Get("/api/profiles", user)[0];
            Assert.Equal("anna@example.com", main.GetProperty("email").GetString());
        }
    }
}
