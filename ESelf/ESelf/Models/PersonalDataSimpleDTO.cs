/*
 * Holds a profile's personal data plus a nested delivery address, each with its own Id;
 * PersonalDataSimpleDTOFactory builds both from a UserProfile.
 */
namespace ESelf.Models
{
    public class PersonalDataSimpleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// The factory always sets this to the culture code "pl-PL" rather than a country name.
        /// </summary>
        public string Country { get; set; }
        public DeliveryAddressSimpleDTO DeliverAddress { get; set; }
    }

    public class DeliveryAddressSimpleDTO
    {
        public int Id { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string Street { get; set; }
        public string BuildingNumber { get; set; }
        public string ApartmentNumber { get; set; }
    }
}
