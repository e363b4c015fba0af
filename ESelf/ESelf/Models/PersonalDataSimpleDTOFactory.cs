/*
 * Maps a UserProfile into two transfer shapes: PersonalDataSimpleDTO, which has a nested address
 * object, and ProfileSimpleDTO, which has the address fields copied onto its top level. Both read
 * every address value through profile.ShippingAddress, so that must be set or the mapping fails.
 * Country is fixed to "pl-PL" in both rather than taken from the profile.
 */
namespace ESelf.Models
{
    public static class PersonalDataSimpleDTOFactory
    {
        public static PersonalDataSimpleDTO Create(UserProfile profile)
        {
            return new PersonalDataSimpleDTO
            {
                DeliverAddress = new DeliveryAddressSimpleDTO
                {
                    BuildingNumber = profile.ShippingAddress.BuildingNumber,
                    ApartmentNumber = profile.ShippingAddress.ApartmentNumber,
                    PostCode = profile.ShippingAddress.PostalCode,
                    City = profile.ShippingAddress.City,
                    Street = profile.ShippingAddress.Street,
                    Id = profile.ShippingAddress.Id
                },
                Id = profile.Id,
                FirstName = profile.FirstName,
                LastName = profile.LastName,
                Email = profile.Email,
                PhoneNumber = profile.PhoneNumber,
                Name = profile.ProfileName,
                Country = "pl-PL"
            };
        }
    }

    public static class ProfileSimpleDTOFactory
    {
        public static ProfileSimpleDTO Create(UserProfile profile)
        {
            return new ProfileSimpleDTO
            {
                BuildingNumber = profile.ShippingAddress.BuildingNumber,
                ApartmentNumber = profile.ShippingAddress.ApartmentNumber,
                PostCode = profile.ShippingAddress.PostalCode,
                City = profile.ShippingAddress.City,
                Street = profile.ShippingAddress.Street,
                Id = profile.Id,
                FirstName = profile.FirstName,
                LastName = profile.LastName,
                Email = profile.Email,
                PhoneNumber = profile.PhoneNumber,
                Name = profile.ProfileName,
                Country = "pl-PL"
            };
        }
    }
}
