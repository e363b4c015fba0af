/*
 * Required-value rule: only a non-null string with at least one non-whitespace character passes.
 * Null values and every non-string type fail.
 */
using ESelf.Validators.Base;

namespace ESelf.Validators.Rules
{
    public class IsNotNullRule<T> : IValidationRule<T>, IValidationMessage
    {
        /// <summary>
        /// Settable, unlike the other rules' fixed messages, so each use can supply its own text.
        /// </summary>
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value!=null)
            {
                if (value is string txt)
                {
                    return !string.IsNullOrWhiteSpace(txt);
                }
            }
            return false;
        }
    }
}
