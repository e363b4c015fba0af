namespace ESelf.Models
{
    public class CountryModel
    {
        /// <summary>
        /// The calling code, digits only, without "+".
        /// </summary>
        public string CountryCode { get; set; }

        public string CountryName { get; set; }

        public string FlagUrl { get; set; }
    }
}
