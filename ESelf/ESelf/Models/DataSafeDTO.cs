/*
 * Carries an id together with a phone number and a PIN, both held as plain strings.
 */
namespace ESelf.Models
{
    public class DataSafeDTO
    {
        public int Id { get; set; }

        public string PhoneNumber { get; set; }

        public string PIN { get; set; }
    }
}
