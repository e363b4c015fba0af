/*
 * Form state for onboarding personal data: a plain first name and a mail field that carries an
 * IsMailRule, so empty or malformed addresses fail validation.
 */
using ESelf.Models;
using ESelf.Validators.Base;
using ESelf.Validators.Rules;
using ESelf.ViewModels.Base;

namespace ESelf.ViewModels.Onboarding
{
    public class PersonalDataViewModel : BaseViewModel
    {
        private string _firstName;
        public string FirstName { get => _firstName; set => SetProperty(ref _firstName, value); }
        public ValidatableObject<string> Mail { get; } = new ValidatableObject<string>().AddRule(new IsMailRule<string>());
    }
}
