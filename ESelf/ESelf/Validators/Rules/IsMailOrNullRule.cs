/*
 * Validation rule that treats an absent value as acceptable. Null, empty or whitespace-only
 * strings pass, other strings must pass IsValidEmail, and any non-string value fails.
 */
using ESelf.Validators.Base;

namespace ESelf.Validators.Rules
{
    public class IsMailOrNullRule<T> : IValidationRule<T>, IValidationMessage
    {
        public string ValidationMessage => "Wprowadź poprawny adres E-Mail!";

        public bool Check(T value)
        {
            // For a reference T, null skips validation entirely and returns true. A non-null value
            // that is not a string falls through to false.
            if (value!=null)
            {
                if (value is string txt)
                {
                    if (string.IsNullOrWhiteSpace(txt))
                    {
                        return true;
                    }
                    return txt.IsValidEmail();
                }
                return false;
            }
            return true;
        }
    }
}
