namespace ESelf.Models
{
    /// <summary>
    /// Plain data holder pairing a token with a full name and e-mail.
    /// </summary>
    public class UserCredentials
    {
        public string Token { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
    }
}
