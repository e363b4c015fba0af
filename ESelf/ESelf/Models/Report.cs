/*
 * Represents a shop report with its contact and address fields, classifies it by its ReportType
 * string, and formats a multi-line address. Equality and hashing use only Id, so Reports with the
 * same Id count as one in sets and dictionary keys.
 */
using System;

namespace ESelf.Models
{
    public class Report
    {
        public int Id { get; set; }

        public Shop Shop { get; set; }

        public DateTime DateOfTransaction { get; set; }

        public DateTime TheRightToBeForgotten { get; set; }

        public string ReportType { get; set; }

        /// <summary>
        /// A case-insensitive match on "shopping" gives Shopping, while any other value, including
        /// empty, gives Newsletter; a null ReportType throws.
        /// </summary>
        public ReportType GetReportType()
            => ReportType.ToLower() == "shopping" ? ESelf.Models.ReportType.Shopping : ESelf.Models.ReportType.Newsletter;

        public bool IsShopping => ReportType.ToLower() == "shopping";

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public string Country { get; set; }

        public string City { get; set; }

        public string PostCode { get; set; }

        public string Street { get; set; }

        public string BuildingNumber { get; set; }

        public string ApartmentNumber { get; set; }

        private string ApartmentNumberWithDash
        {
            get
            {
                if (!string.IsNullOrEmpty(ApartmentNumber))
                    return "/ " + ApartmentNumber;

                return "";
            }
        }

        /// <summary>
        /// With Street "A", BuildingNumber "1" and ApartmentNumber "2", the first line is "A 1  / 2
        /// ", and each line ends with a space before \r\n.
        /// </summary>
        public string FullAddress => Street + " " + BuildingNumber + "  " + ApartmentNumberWithDash + " \r\n" + PostCode + " \r\n" + City;

        public override bool Equals(object obj)
        {
            return obj is Report report &&
                   Id == report.Id;
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Id);
            return hash.ToHashCode();
        }
    }
}
