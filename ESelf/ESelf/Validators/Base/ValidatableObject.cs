using System.Collections.Generic;
using System.Linq;
using ESelf.Models;

namespace ESelf.Validators.Base
{
    /// <summary>
    /// A value checked against its rules on every change; Errors holds the messages of the rules
    /// that fail, in rule order.
    /// </summary>
    public class ValidatableObject<T> : Bindable
    {
        private T _value;

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public ICollection<string> Errors => Validations.Where(rule => !rule.Check(Value))
            .Select(rule => (rule as IValidationMessage)?.ValidationMessage)
            .ToList();

        public bool IsValid => Errors.Count == 0;

        public T Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged();
                Validate();
            }
        }

        public ValidatableObject<T> AddRule(IValidationRule<T> rule)
        {
            Validations.Add(rule);
            return this;
        }

        /// <summary>
        /// Errors and IsValid are worked out when read; this tells their bindings to read them
        /// again.
        /// </summary>
        public bool Validate()
        {
            OnPropertyChanged(nameof(Errors));
            OnPropertyChanged(nameof(IsValid));
            return IsValid;
        }
    }
}
