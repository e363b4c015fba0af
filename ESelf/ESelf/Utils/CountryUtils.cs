using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ESelf.Models;
using PhoneNumbers;

namespace ESelf.Utils
{
    public static class CountryUtils
    {
        /// <summary>
        /// Every country the system knows by its ISO 3166 two-letter code, once each, by English
        /// name.
        /// </summary>
        public static List<RegionInfo> GetCountriesByIso3166()
        {
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture => new RegionInfo(culture.Name))
                .Where(region => region.TwoLetterISORegionName.Length == 2 && char.IsLetter(region.TwoLetterISORegionName[0]))
                .GroupBy(region => region.TwoLetterISORegionName)
                .Select(group => group.First())
                .OrderBy(region => region.EnglishName)
                .ToList();
        }

        /// <summary>
        /// The country with that English name, with its calling code and flag; null when there is
        /// none.
        /// </summary>
        public static CountryModel GetCountryModelByName(string englishName)
        {
            var region = GetCountriesByIso3166().FirstOrDefault(r => r.EnglishName == englishName);
            if (region == null)
                return null;

            return new CountryModel
            {
                CountryCode = PhoneNumberUtil.GetInstance().GetCountryCodeForRegion(region.TwoLetterISORegionName).ToString(),
                CountryName = region.EnglishName,
                FlagUrl = "https://hatscripts.github.io/circle-flags/flags/" + region.TwoLetterISORegionName.ToLower() + ".svg"
            };
        }
    }
}
