/*
 * Defines name/value fields and two request shapes, newsletter and shopping. The newsletter
 * request carries a RODOClause, and the shopping request carries WWWPrivacyPolicy and
 * WWWRegulations strings. In both, setting Fields rebuilds RequiredDataModel from the new list, so
 * its flags match the list that was assigned, but changing that list's contents in place later
 * does not update them. Until Fields is set, RequiredDataModel is null.
 */
using System.Collections.Generic;

namespace ESelf.Models
{
    public class FieldDTO
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class NewsletterTransactionRequestForMobileDTO : ITransactionRequestDTO
    {
        private List<FieldDTO> _Fields;
        private RequiredDataModel _RequiredDataModel;

        public int ShopId { get; set; }

        public Shop Shop { get; set; }

        public string TAG { get; set; }

        public string RODOClause { get; set; }

        public string TransactionType { get; set; }

        public List<FieldDTO> Fields
        {
            get { return _Fields; }
            set
            {
                _Fields = value;
                // Assigning null to Fields throws here, because the RequiredDataModel list
                // constructor calls Any on it.
                _RequiredDataModel = new RequiredDataModel(value);
            }
        }        

        /// <summary>
        /// Read-only, so assigning Fields is the only way to change it.
        /// </summary>
        public RequiredDataModel RequiredDataModel
        {
            get { return _RequiredDataModel; }
        }

        public int SelectedProfileId { get; set; }
    }

    public class ShoppingTransactionRequestForMobileDTO : ITransactionRequestDTO
    {
        private List<FieldDTO> _Fields;
        private RequiredDataModel _RequiredDataModel;

        public int ShopId { get; set; }

        public Shop Shop { get; set; }

        public string TAG { get; set; }

        public string WWWPrivacyPolicy { get; set; }

        public string WWWRegulations { get; set; }

        public string TransactionType { get; set; }

        public List<FieldDTO> Fields
        {
            get { return _Fields; }
            set
            {
                _Fields = value;
                // Same rebuild as in the newsletter request, and a null list throws in the same
                // way.
                _RequiredDataModel = new RequiredDataModel(value);
            }
        }        

        public RequiredDataModel RequiredDataModel
        {
            get { return _RequiredDataModel; }
        }                

        public int SelectedProfileId { get; set; }
    }
}
