/*
 * Checks whether a string looks like an e-mail address, as an extension method on string. It works
 * in two passes: first the part after the first '@' is converted from a Unicode domain to its
 * ASCII form, then the result is matched against a loose address shape. Null or blank input, a
 * domain the converter rejects, and a timeout in either regex all return false rather than
 * throwing.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ESelf.Validators
{
    public static class MailValidatorExtension
    {
        public static bool IsValidEmail(this string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }

            // The replace stops after 200 ms. An ArgumentException here comes from
            // IdnMapping.GetAscii inside DomainMapper when the domain cannot be converted.
            try
            {
                // Normalize the domain
                email = Regex.Replace(email, @"(@)(.+)$", DomainMapper, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }

            // Local function used as the MatchEvaluator above. Group 1 is the '@' and group 2 is
            // everything after it to the end. The '@' is kept and only the domain is swapped for
            // its ASCII form.
            string DomainMapper(Match match)
            {
                // Use IdnMapping class to convert Unicode domain names.
                IdnMapping idn = new IdnMapping();

                // Pull out and process domain name (throws ArgumentException on invalid)
                string domainName = idn.GetAscii(match.Groups[2].Value);

                return match.Groups[1].Value + domainName;
            }

            try
            {
                return Regex.IsMatch(email,
                    @"^[^@\s]+@[^@\s]+\.[^@\s]+$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}
