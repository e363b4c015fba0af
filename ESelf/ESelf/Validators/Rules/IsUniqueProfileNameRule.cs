/*
 * Rejects a profile name that already appears in the comma-separated list stored in Preferences.
 * The comparison ignores case, and a null name passes.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using ESelf.Validators.Base;

namespace ESelf.Validators.Rules
{
    public class IsUniqueProfileNameRule : IValidationRule<string>, IValidationMessage
    {
        /// <summary>
        /// The name being edited; matching it is allowed, so renaming a profile to its own name is
        /// not reported as a duplicate.
        /// </summary>
        public string OriginalName = string.Empty;
        public string ValidationMessage => "Nazwa profilu musi być unikalna!";
        public bool Check(string value)
        {
            //NOTE: if no value is provided, it doesn't mean rule is broken
            if (value == null)
            {
                return true;
            }
            value = value.ToLowerInvariant();
            var profileNames = Preferences.Get("Storage.ProfileNames ", "").Split(",").Select(a => a.ToLowerInvariant());
            // Both sides are lower-cased. For example, OriginalName "Home" with value "HOME"
            // passes even if "home" is stored. An empty preference yields a single empty entry.
            return (OriginalName.ToLowerInvariant() == value) || !profileNames.Contains(value);
        }
    }
}
