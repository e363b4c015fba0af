/*
 * Observable postal address: each text part raises PropertyChanged through Bindable when it
 * changes, and the class derives a blank test and a display string from those parts. Equality and
 * hashing use Id and every part, so two instances holding the same values compare equal.
 */
using System;

namespace ESelf.Models
{
    public class ShippingAddress : Bindable
    {
        /// <summary>
        /// Plain property, so changing Id raises no PropertyChanged.
        /// </summary>
        public int Id { get; set; }
        private string _Street;

        public string Street
        {
            get => this._Street;
            // No length limit is passed, so the generic SetProperty is used and assigning the same
            // value again raises nothing.
            set =>
            this.SetProperty(ref this._Street, value);
        }

        private string _BuildingNumber;

        public string BuildingNumber
        {
            get => this._BuildingNumber; 
            set =>
            this.SetProperty(ref this._BuildingNumber, value);
        }

        private string _ApartmentNumber;

        public string ApartmentNumber
        {
            get => this._ApartmentNumber;
            set =>
            this.SetProperty(ref this._ApartmentNumber, value);
        }

        private string _PostalCode;

        public string PostalCode
        {
            get => this._PostalCode;
            set =>
            this.SetProperty(ref this._PostalCode, value);
        }

        private string _City;

        public string City
        {
            get => this._City;
            set =>
            this.SetProperty(ref this._City, value);
        }

        /// <summary>
        /// Example: ApartmentNumber "12" gives "/ 12", and a blank number gives an empty string.
        /// </summary>
        private string ApartmentNumberWithDash => !string.IsNullOrWhiteSpace(this.ApartmentNumber) ? "/ " + this.ApartmentNumber : "";
        public bool IsNotNull => !this.IsNull;
        /// <summary>
        /// True only when every part is null, empty or whitespace; the dashed apartment text is
        /// blank exactly when ApartmentNumber is.
        /// </summary>
        public bool IsNull => string.IsNullOrWhiteSpace(this.Street) &&
                              string.IsNullOrWhiteSpace(this.BuildingNumber) &&
                              string.IsNullOrWhiteSpace(this.ApartmentNumberWithDash) &&
                              string.IsNullOrWhiteSpace(this.PostalCode) &&
                              string.IsNullOrWhiteSpace(this.City);
        
        public override string ToString()
        {
            // string.Join treats null parts as empty, so missing parts leave extra spaces.
            // Example: Street "S", BuildingNumber "1" and no apartment give "S 1 ", and no postal
            // code or city gives location " ".
            string street = string.Join(" ", this.Street, this.BuildingNumber, this.ApartmentNumberWithDash);
            string location = string.Join(" ", this.PostalCode, this.City);
            // A whitespace-only location, as in that example, returns just the street; otherwise
            // the location follows after a line break padded with spaces.
            return string.IsNullOrWhiteSpace(location) ? street : street + " \r\n " + location;
        }

        public override bool Equals(object obj) => obj is ShippingAddress other && 
                                                   this.Id == other.Id &&
                                                   this.Street == other.Street &&
                                                   this.BuildingNumber == other.BuildingNumber &&
                                                   this.ApartmentNumber == other.ApartmentNumber &&
                                                   this.PostalCode == other.PostalCode &&
                                                   this.City == other.City;

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(this.Id);
            hashCode.Add(this.Street);
            hashCode.Add(this.BuildingNumber);
            hashCode.Add(this.ApartmentNumber);
            hashCode.Add(this.PostalCode);
            hashCode.Add(this.City);
            // The derived values depend only on parts already hashed, so equal addresses still get
            // equal hash codes.
            hashCode.Add(this.ApartmentNumberWithDash);
            hashCode.Add(this.IsNotNull);
            hashCode.Add(this.IsNull);
            return hashCode.ToHashCode();
        }
    }
}
