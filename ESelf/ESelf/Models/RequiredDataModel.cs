/*
 * Records, as five flags, which personal data a request asks for. The list constructor sets a flag
 * when any field has the matching name ("given-name", "family-name", "email", "tel"), and sets
 * Address when any field name is in FieldNames.AddressFields, so duplicate fields change nothing.
 */
using ESelf.Converters;
using System.Collections.Generic;
using System.Linq;

namespace ESelf.Models
{
    public class RequiredDataModel
    {
        public RequiredDataModel(List<FieldDTO> value)
        {
            // A null list throws here because Any is called on it.
            FirstName = value.Any(a => a.Name == "given-name");
            LastName = value.Any(a => a.Name == "family-name");
            Mail = value.Any(a => a.Name == "email");
            Phone = value.Any(a => a.Name == "tel");
            Address = value.Any(a => FieldNames.AddressFields.Contains(a.Name));
        }

        public RequiredDataModel(bool firstName, bool lastName, bool mail, bool phone, bool address)
        {
            FirstName = firstName;
            LastName = lastName;
            Mail = mail;
            Phone = phone;
            Address = address;
        }

        public bool FirstName { get; set; }

        public bool LastName { get; set; }

        public bool Mail { get; set; }

        public bool Phone { get; set; }

        public bool Address { get; set; }
    }
}
