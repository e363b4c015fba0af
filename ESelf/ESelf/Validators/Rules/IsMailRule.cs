/*
 * Strict e-mail rule: only a string that passes IsValidEmail is accepted. Null, empty and
 * non-string values all fail.
 */
using ESelf.Validators.Base;

namespace ESelf.Validators.Rules
{
    public class IsMailRule<T> : IValidationRule<T>, IValidationMessage
    {
        public string ValidationMessage => "Wprowadź poprawny adres E-Mail!";

        public bool Check(T value)
        {
            if (value is string txt)
            {
                return txt.IsValidEmail();
            }
            return false;
        }
    }
}
