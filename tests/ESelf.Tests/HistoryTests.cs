/*
 * Covers the history screen. A fresh user sees a prompt to make a first authorisation. After one
 * accepted shopping request, the shop appears in HISTORIA, and its report shows the shared phone
 * number and contact links that ask before opening. The report can be deleted, which leaves the
 * empty state on screen and no reports on the server.
 */
using System.Net.Http;
using Xunit;

namespace ESelf.Tests
{
    public class HistoryTests
    {
        /// <summary>
        /// This accepts a tel-only shopping request for a fresh token, closes the confirmation, and
        /// opens the shop's report through HISTORIA; the user id comes back through out.
        /// </summary>
        private static ESelf.Host.Screen OpenReport(out string user)
        {
            var (screen, u, token) = Phone.OpenToken();
            user = u;
            screen.AcceptRequest(token, "shopping", "tel");
            screen.Taps("accept_icon", "kliknij TU");
            screen.Taps("folder_icon", "HISTORIA");
            screen.Taps("Sklep Testowy", "UDOSTĘPNIONE DANE");
            return screen;
        }

        [Fact]
        public void NoHistoryShowsPrompt()
        {
            var (screen, _) = Phone.StartUnlocked();

            screen.Taps("folder_icon", "Zrealizuj pierwszą autoryzację danych, aby zobaczyć historię.");
        }

        [Fact]
        public void ReportShowsSharedDataAndContactsShop()
        {
            var screen = OpenReport(out _);
            var shown = screen.Render();
            // NewNumber gives numbers such as 600100201, and StartSignedIn prefixes +48, so +48600
            // shows that the shared phone field is on the report.
            Assert.Contains("+48600", shown);
            Assert.Contains("rodo@sklep.example", shown);

            // Both the RODO mail and the shop address raise a prompt: the mail is answered yes and
            // the site no.
            screen.Taps("rodo@sklep.example", "***");
            Assert.True(screen.Answer(true));
            screen.Taps("sklep.example", "***");
            Assert.True(screen.Answer(false));
            screen.Leaves("***");
        }

        [Fact]
        public void ReportIsDeleted()
        {
            var screen = OpenReport(out var user);

            screen.Taps("decline_icon", "USUŃ RAPORT");
            // TapsAway keeps tapping accept until the delete dialog's title is gone.
            screen.TapsAway("accept_icon", "USUŃ RAPORT");
            var shown = screen.Shows("Brak danych.");
            // An empty list must come from the deletion, not from the loading-failure message.
            Assert.DoesNotContain("Podczas ładowania wystąpił problem.", shown);
            Assert.Equal(0, Phone.Get("/api/reports", user).GetArrayLength());
        }
    }
}
