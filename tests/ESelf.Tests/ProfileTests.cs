/*
 * Drives the profile list opened with user_icon from the unlocked main screen. A fresh user has
 * one profile, Główny. The form saves only once every validator passes, and accept is rendered
 * disabled until then. The main profile can be edited, but its delete button is disabled. A second
 * profile, posted straight to the API, can be deleted from the list. Each outcome on screen is
 * also checked against /api/profiles on the server.
 */
using System.Net.Http;
using Xunit;

namespace ESelf.Tests
{
    public class ProfileTests
    {
        private static (ESelf.Host.Screen Screen, string User) OpenProfiles()
        {
            var (screen, user) = Phone.StartUnlocked();
            // The single-argument Taps only retries until the tap lands, so Shows then waits for
            // the list.
            screen.Taps("user_icon");
            screen.Shows("DODAJ");
            return (screen, user);
        }

        [Fact]
        public void ProfilesAreListed()
        {
            var (screen, _) = OpenProfiles();

            var shown = screen.Render();
            Assert.Contains("Główny", shown);
            Assert.Contains("PROFIL DANYCH OSOBOWYCH", shown);
        }

        [Fact]
        public void ProfileIsCreatedOnlyWhenValid()
        {
            var (screen, user) = OpenProfiles();
            screen.Taps("DODAJ", "> NAZWA PROFILU:");

            // główny collides with Główny regardless of case, and jan@example lacks a full domain,
            // so both messages appear and accept is rendered as disabled.
            screen.Fill("NAZWA PROFILU", "główny");
            screen.Fill("IMIĘ", "Jan");
            screen.Fill("E-MAIL", "jan@example");
            var shown = screen.Render();
            Assert.Contains("Nazwa profilu musi być unikalna!", shown);
            Assert.Contains("Wprowadź poprawny adres E-Mail!", shown);
            Assert.Contains("accept_icon) (disabled)", shown);

            screen.Fill("NAZWA PROFILU", "Praca");
            screen.Fill("E-MAIL", "jan@example.com");
            // TapsAway taps accept until the form's NAZWA PROFILU entry is gone; the list it
            // returns must then hold Praca.
            Assert.Contains("Praca", screen.TapsAway("accept_icon", "> NAZWA PROFILU:"));
            Assert.Equal(2, Phone.Get("/api/profiles", user).GetArrayLength());
            // The server keeps the main profile first and the new one second, as index 1.
            Assert.Equal("jan@example.com", Phone.Get("/api/profiles", user)[1].GetProperty("email").GetString());
        }

        [Fact]
        public void MainProfileIsEditedButNotDeleted()
        {
            var (screen, user) = OpenProfiles();
            screen.Taps("Edytuj", "> IMIĘ:");
            // The main profile's form renders its delete button numbered #1, marked disabled.
            Assert.Contains("Usuń profil (#1) (disabled)", screen.Render());

            screen.Fill("IMIĘ", "Anna");
            screen.Fill("E-MAIL", "anna@example.com");
            Assert.Contains("Anna", screen.TapsAway("accept_icon", "> IMIĘ:"));
            Assert.Equal("Anna", Phone.Get("/api/profiles", user)[0].GetProperty("firstName").GetString());
        }

        [Fact]
        public void OtherProfileIsDeleted()
        {
            var (screen, user) = Phone.StartUnlocked();
            // The profile is posted straight to the server, and tapping user_icon loads the list
            // with it.
            Phone.Call(HttpMethod.Post, "/api/profiles", user, new { name = "Praca", firstName = "Jan", email = "jan@example.com" });
            screen.Taps("user_icon", "Praca");

            // #2 is the second numbered button on the list, taken to open the added profile's
            // form.
            screen.Taps("#2", "> IMIĘ:");
            screen.Taps("Usuń profil", "USUŃ PROFIL");
            Assert.DoesNotContain("Praca", screen.TapsAway("accept_icon", "USUŃ PROFIL"));
            // After deleting Praca, only the main profile is left on the server.
            Assert.Equal(1, Phone.Get("/api/profiles", user).GetArrayLength());
        }
    }
}
