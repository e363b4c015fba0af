/*
 * Read-only transaction request data plus a settable SelectedProfileId.
 * LoadFirstUserProfileCommand reads Fields and SelectedProfileId when choosing a profile.
 */
using System.Collections.Generic;

namespace ESelf.Models
{
    public interface ITransactionRequestDTO
    {
        public int ShopId { get; }

        public Shop Shop { get; }

        public string TAG { get; }

        public string TransactionType { get; }

        public List<FieldDTO> Fields { get; }

        public RequiredDataModel RequiredDataModel { get; }

        public int SelectedProfileId { get; set; }
    }
}
