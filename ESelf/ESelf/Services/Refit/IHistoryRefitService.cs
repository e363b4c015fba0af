/*
 * Refit routes for the reports: list them all, or delete one by the id that HistoryService takes
 * from Report.Id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ESelf.Models;
using Refit;

namespace ESelf.Services.Refit
{
    public interface IHistoryRefitService
    {
        [Get("/api/reports")]
        Task<ICollection<Report>> GetReports();

        [Delete("/api/reports/{transactionId}")]
        Task DeleteReport(int transactionId);
    }
}
