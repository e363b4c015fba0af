/*
 * Checks the back key: each press must replace the screen showing one text with the screen showing
 * another, both on the sign-in path and through screens stacked from the main one.
 */
using Xunit;

namespace ESelf.Tests
{
    public class BackTests
    {
        /// <summary>Back from the screen showing FROM until it gives way to the one showing TO.</summary>
        private static void Back(ESelf.Host.Screen screen, string from, string to)
        {
            // This allows up to 10 presses, each followed by up to ten 100 ms polls, so roughly 10
            // s in all; a press that changes nothing is simply repeated.
            for (var i = 0; i < 10; i++)
            {
                Assert.True(screen.Back());
                for (var wait = 0; wait < 10; wait++)
                {
                    System.Threading.Thread.Sleep(100);
                    var shown = screen.Render();
                    // FROM must be gone too, so a render that still holds the old screen next to
                    // the new one does not count.
                    if (shown.Contains(to) && !shown.Contains(from))
                        return;
                }
            }
            Assert.Fail($"'{from}' did not give way to '{to}':\n{screen.Render()}");
        }

        [Fact]
        public void BackFromSmsCodeGoesToLogin()
        {
            var screen = Phone.Start();
            screen.RequestCode(Phone.NewNumber());

            Back(screen, "Wprowadź kod z SMS", "Podaj numer telefonu");
        }

        [Fact]
        public void BackWalksBackThroughScreens()
        {
            var (screen, _) = Phone.StartUnlocked();

            screen.Taps("info_icon", "Usuń konto");
            screen.Taps("Usuń konto", "USUWANIE KONTA");
            Back(screen, "USUWANIE KONTA", "O APLIKACJI");
            // The main screen is recognised by its prompt, which ends in kliknij TU.
            Back(screen, "O APLIKACJI", "kliknij TU");
            screen.Taps("user_icon", "DODAJ");
            screen.Taps("DODAJ", "> NAZWA PROFILU:");
            // Leaving the empty profile form must return to the profile list with its DODAJ
            // button.
            Back(screen, "> NAZWA PROFILU:", "DODAJ");
        }
    }
}
