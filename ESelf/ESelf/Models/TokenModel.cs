using System;
namespace ESelf.Models
{
    /// <summary>
    /// Plain data holder for a token with its id, generation time, expiry time and status text.
    /// </summary>
    public class TokenModel
    {
        public int Id { get; set; }
        public string Token { get; set; }
        public DateTime GeneretedAt { get; set; }
        public DateTime ValidUntil { get; set; }
        public string TokenStatus { get; set; }
    }
}
