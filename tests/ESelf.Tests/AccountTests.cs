/*
 * Checks the about screen reached from the unlocked main screen. Its terms and privacy links open
 * only after a yes to the prompt. Deleting the account needs the SMS code and leaves the server
 * with no PIN for the user.
 */
using System.Net.Http;
using Xunit;

namespace ESelf.Tests
{
    public class AccountTests
    {
        private static (ESelf.Host.Screen Screen, string User) OpenAbout()
        {
            var (screen, user) = Phone.StartUnlocked();
            screen.Taps("info_icon", "REGULAMIN");
            return (screen, user);
        }

        [Fact]
        public void AboutOpensMailAndLinksOnConfirm()
        {
            var (screen, _) = OpenAbout();
            // The Launcher stub prints OPEN followed by the address, so swapping Console.Out
            // records which links were opened; the original writer is put back before the asserts.
            var console = System.Console.Out;
            var opened = new System.IO.StringWriter();
            System.Console.SetOut(opened);

            screen.Taps("REGULAMIN", "***");
            Assert.True(screen.Answer(true));
            screen.Leaves("***");
            screen.Taps("POLITYKĘ PRYWATNOŚCI", "***");
            Assert.True(screen.Answer(false));
            screen.Leaves("***");

            System.Console.SetOut(console);
            Assert.Contains("OPEN https://app-vendor.example/regulamin.html", opened.ToString());
            // The privacy link was answered with no, so no address containing polityka may appear
            // in the captured output.
            Assert.DoesNotContain("polityka", opened.ToString());
        }

        [Fact]
        public void AccountIsDeletedAfterSmsCode()
        {
            var (screen, user) = OpenAbout();
            screen.Taps("Usuń konto", "USUWANIE KONTA");
            // Accepting waits until entry <6> is rendered, the sign that the code boxes are up;
            // the code the SMS carried is then typed into them.
            screen.Taps("accept_icon", "<6>");
            screen.EnterPin(Phone.LastSms);
            screen.Taps("accept_icon", "Podaj numer telefonu");

            // Once the account is deleted, the PIN endpoint answers this user's bearer with a body
            // containing null.
            Assert.Contains("null", Phone.Call(HttpMethod.Get, "/api/user/pin", user).Content.ReadAsStringAsync().Result);
        }
    }
}
