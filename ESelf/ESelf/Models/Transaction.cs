/*
 * Groups small carriers: the field list returned for a web transaction, a PIN string, and pairs
 * that hold either a newsletter or a shopping request DTO together with a UserProfile.
 */
namespace ESelf.Models
{
    public class WebTransactionResponseDTO
    {
        public System.Collections.Generic.List<FieldDTO> Data { get; set; }
    }

    public class NewsletterProfileAndDtoModel
    {
        public NewsletterTransactionRequestForMobileDTO Dto { get; set; }

        public UserProfile Profile { get; set; }
    }

    public class PinHolder
    {
        public string Pin { get; set; }
    }

    public class ShoppingProfileAndDtoModel
    {
        public ShoppingTransactionRequestForMobileDTO Dto { get; set; }

        public UserProfile Profile { get; set; }
    }
}
