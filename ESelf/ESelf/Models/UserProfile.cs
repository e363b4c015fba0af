/*
 * Observable user profile holding personal data and a shipping address. Profile name, first name
 * and e-mail are stored inside ValidatableObject validators, whose setters raise PropertyChanged
 * for both the value and its validator; the other fields use Bindable.SetProperty. The
 * constructors build a fresh, copied or address-based profile. FillDTOs and SetFilledStatus map
 * the profile onto form fields identified by names such as given-name or postal-code.
 */
using ESelf.Validators.Base;
using ESelf.Validators.Rules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESelf.Models
{
    public class UserProfile : Bindable
    {
        public bool MainProfile { get; set; }
        /// <summary>
        /// Derived from MainProfile, which is a plain property, so neither raises PropertyChanged
        /// when MainProfile changes.
        /// </summary>
        public bool IsNotMainProfile => !this.MainProfile;

        private int _Id;
        public int Id {
            get => this._Id;
            set =>
                this.SetProperty(ref this._Id, value);
        }
        /// <summary>
        /// The value lives in ProfileNameValidator; the setter also raises PropertyChanged for the
        /// validator, so bindings to it refresh.
        /// </summary>
        public string ProfileName {
            get => this.ProfileNameValidator.Value;
            set 
            {
                this.ProfileNameValidator.Value = value;
                this.OnPropertyChanged(nameof(this.ProfileNameValidator));
                this.OnPropertyChanged(nameof(this.ProfileName));
            }
        }
        /// <summary>
        /// Field initializers create the validators, so they exist before any constructor body
        /// runs, including the one that takes only an address. The profile name must pass
        /// IsNotNullRule and IsUniqueProfileNameRule.
        /// </summary>
        public ValidatableObject<string> ProfileNameValidator { get; private set; } = new ValidatableObject<string>()
                .AddRule(new IsNotNullRule<string>() { ValidationMessage = "Uzupełnij nazwę profilu!" })
                .AddRule(new IsUniqueProfileNameRule());
        public string FirstName {
            get => this.FirstNameValidator.Value;
            set 
            {
                this.FirstNameValidator.Value = value;
                this.OnPropertyChanged(nameof(this.FirstName));
                this.OnPropertyChanged(nameof(this.FirstNameValidator));
            }
        }
        public ValidatableObject<string> FirstNameValidator { get; private set; } = new ValidatableObject<string>()
            .AddRule(new IsNotNullRule<string>() { ValidationMessage = "Uzupełnij swoje imię!" });
        /// <summary>
        /// LastName and PhoneNumber have no validator and go through the generic SetProperty.
        /// </summary>
        private string _LastName;
        public string LastName {
            get => this._LastName;
            set =>
            this.SetProperty(ref this._LastName, value);
        }
        public string Email{
            get => this.MailValidator.Value;
            set 
            {
                this.MailValidator.Value = value;
                this.OnPropertyChanged(nameof(this.Email));
                this.OnPropertyChanged(nameof(this.MailValidator));
            }
        }
        /// <summary>
        /// E-mail is checked by IsMailOrNullRule and then by a not-null rule.
        /// </summary>
        public ValidatableObject<string> MailValidator { get; } = new ValidatableObject<string>()
                    .AddRule(new IsMailOrNullRule<string>())
                    .AddRule(new IsNotNullRule<string>() { ValidationMessage = "Uzupełnij E-Mail!" });
        private string _PhoneNumber;
        public string PhoneNumber {
            get => this._PhoneNumber;
            set =>
            this.SetProperty(ref this._PhoneNumber, value);
        }
        private bool _Filled;

        /// <summary>
        /// Assigned only in constructors; the copy constructor gives the copy its own instance.
        /// </summary>
        public ShippingAddress ShippingAddress { get; private set; }
        /// <summary>
        /// Updated by SetFilledStatus as well as by direct assignment.
        /// </summary>
        public bool Filled {
            get => this._Filled;
            set =>
            this.SetProperty(ref this._Filled, value);
        }


        /// <summary>
        /// Starts with an empty address and validates the three validated fields once, so their
        /// state reflects the empty values from the start.
        /// </summary>
        public UserProfile()
        {
            this.ShippingAddress = new ShippingAddress();
            this.MailValidator.Validate();
            this.ProfileNameValidator.Validate();
            this.FirstNameValidator.Validate();
        }

        /// <summary>
        /// Copies every field and rebuilds the address as a new ShippingAddress with the same
        /// values, so editing the copy's address leaves the source's untouched. The validators run
        /// after all values are set. SetEditModeValidator then records the copied profile name in
        /// the uniqueness rule.
        /// </summary>
        public UserProfile (UserProfile profile)
        {
            this.Id = profile.Id;
            this.Email = profile.Email;
            this.MainProfile = profile.MainProfile;
            this.Filled = profile.Filled;
            this.FirstName = profile.FirstName;
            this.ShippingAddress = new ShippingAddress()
            {
                ApartmentNumber = profile.ShippingAddress.ApartmentNumber,
                BuildingNumber = profile.ShippingAddress.BuildingNumber,
                City = profile.ShippingAddress.City,
                Id = profile.ShippingAddress.Id,
                PostalCode = profile.ShippingAddress.PostalCode,
                Street = profile.ShippingAddress.Street
            };
            this.PhoneNumber = profile.PhoneNumber;
            this.LastName = profile.LastName;
            this.ProfileName = profile.ProfileName;
            this.MailValidator.Validate();
            this.ProfileNameValidator.Validate();
            this.FirstNameValidator.Validate();
            this.SetEditModeValidator();
        }


        /// <summary>
        /// Keeps the given address instance itself and, unlike the other constructors, does not run
        /// the validators.
        /// </summary>
        public UserProfile(ShippingAddress shippingAddress)
        {
            this.ShippingAddress = shippingAddress;
        }
        private void SetEditModeValidator()
        {
            // Only the first IsUniqueProfileNameRule is updated; if the list has none, nothing
            // changes.
            var profileValidator = this.ProfileNameValidator.Validations
                .OfType<IsUniqueProfileNameRule>()
                .FirstOrDefault();
            if (profileValidator != null)
                profileValidator.OriginalName = this.ProfileName;
        }

        /// <summary>
        /// Writes a value into each field according to its Name: country always receives pl-PL,
        /// address fields come from ShippingAddress, and any unknown name is set to null. Example:
        /// fields named email and company receive Email and null.
        /// </summary>
        public void FillDTOs(ICollection<FieldDTO> fields)
        {
            foreach (var dto in fields)
            {
                switch (dto.Name)
                {
                    case "given-name":
                        dto.Value = this.FirstName;
                        break;
                    case "family-name":
                        dto.Value = this.LastName;
                        break;
                    case "email":
                        dto.Value = this.Email;
                        break;
                    case "tel":
                        dto.Value = this.PhoneNumber;
                        break;
                    case "country":
                        dto.Value = "pl-PL";
                        break;
                    case "address-level2":
                        dto.Value = this.ShippingAddress.City;
                        break;
                    case "postal-code":
                        dto.Value = this.ShippingAddress.PostalCode;
                        break;
                    case "address-line1":
                        dto.Value = this.ShippingAddress.Street;
                        break;
                    case "address-line2":
                        dto.Value = this.ShippingAddress.BuildingNumber;
                        break;
                    default:
                        dto.Value= null;
                        break;
                }
            }
        }

        /// <summary>
        /// Each case overwrites isFilled, and the loop stops at the first field that is not filled,
        /// so the result is true only if every field passed. An unknown name counts as unfilled,
        /// and an empty collection gives true. Example: given-name with FirstName "A" then tel with
        /// PhoneNumber null gives true, then false, so Filled becomes false.
        /// </summary>
        public bool SetFilledStatus(ICollection<FieldDTO> fields)
        {
            var isFilled = true;
            foreach (var dto in fields)
            {
                switch (dto.Name)
                {
                    case "given-name":
                        isFilled = !string.IsNullOrEmpty(this.FirstName);
                        break;
                    case "family-name":
                        isFilled = !string.IsNullOrEmpty(this.LastName);
                        break;
                    case "email":
                        isFilled = !string.IsNullOrEmpty(this.Email);
                        break;
                    case "tel":
                        isFilled = !string.IsNullOrEmpty(this.PhoneNumber);
                        break;
                    case "country":
                        isFilled = true;
                        break;
                    case "address-level2":
                        isFilled = !string.IsNullOrEmpty(this.ShippingAddress.City);
                        break;
                    case "postal-code":
                        isFilled = !string.IsNullOrEmpty(this.ShippingAddress.PostalCode);
                        break;
                    case "address-line1":
                        isFilled = !string.IsNullOrEmpty(this.ShippingAddress.Street);
                        break;
                    case "address-line2":
                        isFilled = !string.IsNullOrEmpty(this.ShippingAddress.BuildingNumber);
                        break;
                    default:
                        isFilled = false;
                        break;
                }

                if (!isFilled)
                    break;
            }

            // The result is stored in Filled, which raises PropertyChanged if it changed, and is
            // also returned.
            this.Filled = isFilled;
            return isFilled;
        }

        /// <summary>
        /// Compares every stored field. Addresses are compared with ShippingAddress.Equals, and two
        /// null addresses count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is UserProfile profile &&
                this.MainProfile == profile.MainProfile &&
                this.Id == profile.Id &&
                this.ProfileName == profile.ProfileName &&
                this.FirstName == profile.FirstName &&
                this.LastName == profile.LastName &&
                this.Email == profile.Email &&
                this.PhoneNumber == profile.PhoneNumber &&
                this.Filled == profile.Filled &&
                (this.ShippingAddress?.Equals(profile.ShippingAddress) ?? profile.ShippingAddress == null);
        }
    }
}
