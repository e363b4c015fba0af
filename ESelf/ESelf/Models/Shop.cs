namespace ESelf.Models
{
    /// <summary>
    /// Plain data holder for a shop's transaction id, name, web address and contact e-mail, with no
    /// behaviour.
    /// </summary>
    public class Shop
    {
        public string TransactionId { get; set; }
        public string Name { get; set; }
        public string WWWAddress { get; set; }
        public string RODOEmail { get; set; }
    }
}
