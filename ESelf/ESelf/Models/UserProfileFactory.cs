/*
 * Builds a UserProfile from a ProfileSimpleDTO through the constructor that takes an address, so
 * no validator is run. The address reuses the DTO's Id, and dto.PostCode and dto.Name fill
 * PostalCode and ProfileName.
 */
namespace ESelf.Models
{
    public static class UserProfileFactory
    {
        public static UserProfile Create(ProfileSimpleDTO dto)
            => new UserProfile(new ShippingAddress()
            {
                Id = dto.Id,
                BuildingNumber = dto.BuildingNumber,
                ApartmentNumber = dto.ApartmentNumber,
                PostalCode = dto.PostCode,
                City = dto.City,
                Street = dto.Street,
            })
            {
                Id = dto.Id,
                MainProfile = dto.MainProfile,
                FirstName = dto.FirstName,
                LastName = dto.LastName,
                Email = dto.Email,
                PhoneNumber = dto.PhoneNumber,
                ProfileName = dto.Name
            };
    }
}
