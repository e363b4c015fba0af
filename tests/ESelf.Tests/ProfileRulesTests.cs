/*
 * Tests UserProfile validators directly, without driving the screen. The constructor's Phone.Start
 * clears Preferences and SecureStorage before each test, because xUnit builds a new instance per
 * test. The tests cover the required-field messages, the e-mail format check and the unique-name
 * rule read from stored preferences.
 */
using System.Linq;
using ESelf.Models;
using Xamarin.Essentials;
using Xunit;

namespace ESelf.Tests
{
    public class ProfileRulesTests
    {
        public ProfileRulesTests() => Phone.Start();

        [Fact]
        public void NewProfileNeedsNameFirstNameAndMail()
        {
            var profile = new UserProfile();

            // A blank profile fails all three required checks, and each validator reports its
            // fill-in message first.
            Assert.Equal("Uzupełnij nazwę profilu!", profile.ProfileNameValidator.Errors.First());
            Assert.Equal("Uzupełnij swoje imię!", profile.FirstNameValidator.Errors.First());
            Assert.Equal("Uzupełnij E-Mail!", profile.MailValidator.Errors.First());

            profile.ProfileName = "Dom";
            profile.FirstName = "Jan";
            profile.Email = "jan@example.com";
            Assert.True(profile.ProfileNameValidator.IsValid && profile.FirstNameValidator.IsValid && profile.MailValidator.IsValid);
        }

        [Fact]
        public void BadMailShowsFormatMessage()
        {
            var profile = new UserProfile { Email = "jan@example" };

            Assert.False(profile.MailValidator.IsValid);
            Assert.Equal("Wprowadź poprawny adres E-Mail!", profile.MailValidator.Errors.First());
        }

        [Fact]
        public void ProfileNameMustBeUniqueExceptItsOwn()
        {
            // The key is used exactly as written, trailing space included; its value is a
            // comma-separated list of taken names.
            Preferences.Set("Storage.ProfileNames ", "Dom,Praca");

            var profile = new UserProfile { ProfileName = "praca" };
            // praca collides with Praca, so the uniqueness check ignores case, and it is the only
            // error, since a profile name is present.
            Assert.Equal("Nazwa profilu musi być unikalna!", profile.ProfileNameValidator.Errors.Single());

            // A profile built from an existing one may keep its own name, so Praca passes even
            // though it is in the stored list.
            var edited = new UserProfile(new UserProfile { ProfileName = "Praca", Email = "a@b.pl" });
            Assert.True(edited.ProfileNameValidator.IsValid);
        }
    }
}
