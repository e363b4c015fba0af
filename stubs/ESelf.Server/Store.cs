// Part of the backend stand-in: every user's data, in memory, in the app's own wire models.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using ESelf.Models;

namespace ESelf.Server
{
    /// <summary>What the shop sends: the token the user gave it, the kind of request and the fields it wants.</summary>
    public class ShopRequest
    {
        public string Token { get; set; }
        public string TransactionType { get; set; }
        public Shop Shop { get; set; }
        public List<string> Fields { get; set; } = new List<string>();
        public string WWWPrivacyPolicy { get; set; }
        public string WWWRegulations { get; set; }
        public string RODOClause { get; set; }
    }

    public class User
    {
        public string Id { get; set; }
        public string Pin { get; set; }
        public List<ProfileSimpleDTO> Profiles { get; } = new List<ProfileSimpleDTO>();
        public List<TokenModel> Tokens { get; } = new List<TokenModel>();
        public List<Report> Reports { get; } = new List<Report>();
        public List<ITransactionRequestDTO> Pending { get; } = new List<ITransactionRequestDTO>();
    }

    public class Store
    {
        public static readonly TimeSpan TokenValidity = TimeSpan.FromSeconds(45);
        public const string Shopping = "shopping";
        public const string Newsletter = "newsletter";

        private readonly Dictionary<string, User> _users = new Dictionary<string, User>();
        private int _nextId;

        public int NextId() => ++_nextId;

        /// <summary>The user with that id; a new user starts with a main profile.</summary>
        public User User(string id)
        {
            if (!_users.TryGetValue(id, out var user))
            {
                user = new User { Id = id };
                user.Profiles.Add(new ProfileSimpleDTO
                {
                    Id = NextId(),
                    MainProfile = true,
                    Name = "Główny",
                    Country = "pl-PL",
                    PhoneNumber = "+" + new string(id.Where(char.IsDigit).ToArray())
                });
                _users[id] = user;
            }
            return user;
        }

        public void Delete(string id) => _users.Remove(id);

        public TokenModel NewToken(User user)
        {
            string value;
            do
                value = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            while (LiveOwner(value) != null);
            var now = DateTime.UtcNow;
            var token = new TokenModel { Id = NextId(), Token = value, GeneretedAt = now, ValidUntil = now + TokenValidity, TokenStatus = "Active" };
            user.Tokens.Add(token);
            return token;
        }

        /// <summary>The user whose active, unexpired token this is; null when none.</summary>
        public User LiveOwner(string value) => _users.Values.FirstOrDefault(u =>
            u.Tokens.Any(t => t.Token == value && t.TokenStatus == "Active" && t.ValidUntil > DateTime.UtcNow));

        public static void Deactivate(User user)
        {
            foreach (var token in user.Tokens)
                token.TokenStatus = "Inactive";
        }

        /// <summary>
        /// Turns the user's pending request of that kind into a report filled from the profile's
        /// values for the requested fields.
        /// </summary>
        public Report Accept(User user, string kind, int profileId)
        {
            var request = user.Pending.LastOrDefault(r => r.TransactionType == kind)
                ?? throw new InvalidOperationException("No " + kind + " request is waiting.");
            var profile = user.Profiles.FirstOrDefault(p => p.Id == profileId)
                ?? throw new InvalidOperationException("No such profile.");
            var names = request.Fields.Select(f => f.Name).ToHashSet();
            string Value(string field, string value) => names.Contains(field) ? value : null;
            var now = DateTime.UtcNow;
            var report = new Report
            {
                Id = NextId(),
                Shop = request.Shop,
                DateOfTransaction = now,
                TheRightToBeForgotten = kind == Shopping ? new DateTime(now.Year + 6, 1, 1) : now,
                ReportType = kind,
                FirstName = Value("given-name", profile.FirstName),
                LastName = Value("family-name", profile.LastName),
                Email = Value("email", profile.Email),
                PhoneNumber = Value("tel", profile.PhoneNumber),
                Country = Value("country", profile.Country),
                City = Value("address-level2", profile.City),
                PostCode = Value("postal-code", profile.PostCode),
                Street = Value("address-line1", profile.Street),
                BuildingNumber = Value("address-line2", profile.BuildingNumber)
            };
            user.Pending.Remove(request);
            user.Reports.Add(report);
            Deactivate(user);
            return report;
        }
    }
}
