/*
 * Checks the screen the app opens on. A new user gets phone entry with Poland preselected and
 * Dalej disabled, and a loggedIn user gets the PIN prompt. The tests also cover changing the
 * country through its popup and leaving the app with two back presses.
 */
using Xunit;

namespace ESelf.Tests
{
    public class StartTests
    {
        [Fact]
        public void NewUserStartsOnLogin()
        {
            var screen = Phone.Start();

            var shown = screen.Shows("Podaj numer telefonu");
            Assert.Contains("Poland", shown);
            Assert.Contains("[#2 Dalej] (disabled)", shown);
        }

        [Fact]
        public void SignedInUserStartsOnPin()
        {
            Phone.Start(loggedIn: true).Shows("Zaloguj podając PIN");
        }

        [Fact]
        public void CountryPopupPicksAnotherCountry()
        {
            var screen = Phone.Start();
            screen.Shows("Poland");

            // #1 opens the country popup, typing Germ into its field 2 filters the list, and
            // Gotowe confirms the choice.
            screen.Taps("#1");
            screen.Shows("Wybierz kraj");
            screen.Type(2, "Germ");
            screen.Taps("Germany");
            screen.Taps("Gotowe");

            var shown = screen.Shows("+49");
            Assert.DoesNotContain("Wybierz kraj", shown);
            Assert.DoesNotContain("Poland", shown);
        }

        [Fact]
        public void BackTwiceExits()
        {
            var screen = Phone.Start();
            screen.Shows("Podaj numer telefonu");

            // The first Back must return true and only show the press-again hint; the second must
            // return false.
            Assert.True(screen.Back());
            Assert.Contains("Wciśnij wstecz ponownie aby wyjść!", screen.Render());
            Assert.False(screen.Back());
        }
    }
}
