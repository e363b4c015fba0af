/*
 * Central table of the field keys used by the converters, giving each key a label and a color. The
 * keys are HTML autocomplete tokens. ReadableFields and ColorFields are both keyed by the same
 * nine constants, so the converters' lookups succeed for each of them. AllFields is derived from
 * ReadableFields when the type is initialized.
 */
using System.Collections.Generic;
using System.Linq;
using ESelf.Models;
using Xamarin.Forms;

namespace ESelf.Converters
{
    public static class FieldNames
    {
        public const string FirstName = "given-name";
        public const string LastName = "family-name";
        public const string Email = "email";
        public const string PhoneNumber = "tel";
        public const string Country = "country";
        public const string City = "address-level2";
        public const string PostCode = "postal-code";
        public const string Street = "address-line1";
        public const string BuildingNumber = "address-line2";

        /// <summary>
        /// Used only in ColorFields: green for first name and email, orange for every other field.
        /// </summary>
        private const string Green = "#01AB5A";
        private const string Orange = "#EC9C02";

        /// <summary>
        /// Fixed array of the address-part keys, so calling Add or Remove through the collection
        /// interface throws NotSupportedException.
        /// </summary>
        public static ICollection<string> AddressFields { get; } = new[]
        {
            Country,
            City,
            PostCode,
            Street,
            BuildingNumber
        };

        /// <summary>
        /// A new field needs its key both here and in ColorFields; a key missing from either makes
        /// the matching converter throw.
        /// </summary>
        public static IReadOnlyDictionary<string, string> ReadableFields { get; } = new Dictionary<string, string>
        {
            {FirstName, "Imię"},
            {LastName, "Nazwisko"},
            {Email, "Adres email"},
            {PhoneNumber, "Telefon"},
            {Country, "Kraj"},
            {City, "Miasto"},
            {PostCode, "Kod pocztowy"},
            {Street, "Nazwa ulicy"},
            {BuildingNumber, "Nazwa ulicy, numer budynku / numer lokalu"}
        };

        /// <summary>
        /// Static initializers run in textual order, so this must stay below ReadableFields. The
        /// result is one shared list with one FieldDTO per readable field, each with only Name set.
        /// </summary>
        public static ICollection<FieldDTO> AllFields { get; } = ReadableFields.Select(a => new FieldDTO() {Name = a.Key}).ToList();

        public static IReadOnlyDictionary<string, Color> ColorFields { get; } = new Dictionary<string, Color>
        {
            {FirstName, Color.FromHex(Green)},
            {LastName, Color.FromHex(Orange)},
            {Email, Color.FromHex(Green)},
            {PhoneNumber, Color.FromHex(Orange)},
            {Country, Color.FromHex(Orange)},
            {City, Color.FromHex(Orange)},
            {PostCode, Color.FromHex(Orange)},
            {Street, Color.FromHex(Orange)},
            {BuildingNumber, Color.FromHex(Orange)}
        };
    }
}
