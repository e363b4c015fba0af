using System.Collections.Generic;
using System.Threading.Tasks;
using ESelf.Models;

namespace ESelf.Services
{
    /// <summary>
    /// The reports of shared data kept on the server, cached until marked outdated.
    /// </summary>
    public interface IHistoryService
    {
        Task<ICollection<Report>> GetReports();

        void MarkAsOutdated();

        Task DeleteReport(Report report);
    }
}
