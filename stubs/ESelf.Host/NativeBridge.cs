// Stand-in for the Android head's native bridge. Keyboard and background calls do nothing
// visible. Its Firebase half is a plain phone sign-in stand-in: a verification request prints the
// SMS (the phone's inbox), the code signs the number in, and the id token it gives is the
// user's id, which the backend stand-in takes as the user. The service's accounts (name, e-mail)
// are kept in one JSON file shared by every phone on this machine (ESELF_ACCOUNTS, else
// ~/.eself-accounts.json); whether this phone is signed in is kept beside its preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using ESelf.Droid;
using ESelf.Exceptions;
using ESelf.Models;
using ESelf.Services;
using PhoneNumbers;

namespace ESelf.Host
{
    public class NativeBridge : INativeBridge
    {
        private readonly string _path;
        private readonly string _accountsPath;
        private readonly State _state;
        private (string Phone, string Code, string VerificationId)? _pending;

        public NativeBridge()
        {
            var folder = Environment.GetEnvironmentVariable("ESELF_DATA");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".eself");
            _path = Path.Combine(folder, "firebase.json");
            _state = Load<State>(_path);
            _accountsPath = Environment.GetEnvironmentVariable("ESELF_ACCOUNTS");
            if (string.IsNullOrEmpty(_accountsPath))
                _accountsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".eself-accounts.json");
        }

        /// <summary>Where the SMS go; the console by default.</summary>
        public Action<string> Inbox { get; set; } = Console.WriteLine;

        public void HideKeyboard()
        {
        }

        public void SetRegularBackground()
        {
        }

        public void RequestVerifyPhoneNumber(string phoneNumber, Action<string> succes, Action<Exception> fail)
        {
            var util = PhoneNumberUtil.GetInstance();
            bool valid;
            try
            {
                valid = util.IsValidNumber(util.Parse(phoneNumber, null));
            }
            catch (NumberParseException)
            {
                valid = false;
            }
            if (!valid)
            {
                fail(new FirebaseException(FirebaseErrorTexts.ERROR_INVALID_PHONE_NUMBER));
                return;
            }
            var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            _pending = (phoneNumber, code, Guid.NewGuid().ToString("N"));
            Inbox($"SMS to {phoneNumber}: {code}");
            succes(_pending.Value.VerificationId);
        }

        public async Task<string> GetUserCredentials(string smsCode)
        {
            // Answers later, as Firebase does over the network.
            await Task.Delay(50);
            if (_pending == null)
                throw new FirebaseException(FirebaseErrorTexts.ERROR_MISSING_VERIFICATION_ID);
            if (smsCode != _pending.Value.Code)
                throw new FirebaseException(FirebaseErrorTexts.ERROR_INVALID_VERIFICATION_CODE);
            _state.SignedIn = UserId(_pending.Value.Phone);
            var accounts = Accounts();
            if (accounts.TryAdd(_state.SignedIn, new UserCredentials { Token = _state.SignedIn }))
                Save(_accountsPath, accounts);
            _pending = null;
            Save(_path, _state);
            return _state.SignedIn;
        }

        public void Logout()
        {
            _state.SignedIn = null;
            Save(_path, _state);
        }

        public bool UserLoggedIn() => _state.SignedIn != null;

        public UserCredentials GetUserProfile() =>
            _state.SignedIn != null && Accounts().TryGetValue(_state.SignedIn, out var user) ? user : null;

        public Task WriteUserProfile(string fullName, string email)
        {
            var accounts = Accounts();
            if (accounts.Any(u => u.Key != _state.SignedIn && string.Equals(u.Value.Email, email, StringComparison.OrdinalIgnoreCase)))
                throw new FirebaseException(FirebaseErrorTexts.ERROR_EMAIL_ALREADY_IN_USE);
            if (_state.SignedIn == null || !accounts.TryGetValue(_state.SignedIn, out var user))
                throw new FirebaseException(FirebaseErrorTexts.ERROR_REQUIRES_RECENT_LOGIN);
            user.FullName = fullName;
            user.Email = email;
            Save(_accountsPath, accounts);
            return Task.CompletedTask;
        }

        public Task DeleteProfile()
        {
            if (_state.SignedIn == null)
                throw new FirebaseException(FirebaseErrorTexts.ERROR_REQUIRES_RECENT_LOGIN);
            var accounts = Accounts();
            accounts.Remove(_state.SignedIn);
            Save(_accountsPath, accounts);
            _state.SignedIn = null;
            Save(_path, _state);
            return Task.CompletedTask;
        }

        public Task<string> GetToken() => Task.FromResult(_state.SignedIn);

        private static string UserId(string phoneNumber) => "user" + new string(phoneNumber.Where(char.IsDigit).ToArray());

        /// <summary>The service's accounts, read afresh: another phone may have changed them.</summary>
        private Dictionary<string, UserCredentials> Accounts() => Load<Dictionary<string, UserCredentials>>(_accountsPath);

        private static T Load<T>(string path) where T : new() =>
            File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path)) : new T();

        private static void Save(string path, object value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(value));
        }

        private sealed class State
        {
            public string SignedIn { get; set; }
        }
    }
}
