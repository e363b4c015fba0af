using System.Collections.Generic;
using System.Threading.Tasks;
using ESelf.Models;
using ESelf.Services.Refit;

namespace ESelf.Services
{
    /// <summary>
    /// The reports, loaded once and kept until marked outdated; the "history exists" flag follows
    /// each load.
    /// </summary>
    public class HistoryService : IHistoryService
    {
        private readonly IHistoryRefitService _refitService;
        private readonly IPersonalDataService _personalDataService;
        private ICollection<Report> _reports;

        public HistoryService(IHistoryRefitService refitService, IPersonalDataService personalDataService)
        {
            _refitService = refitService;
            _personalDataService = personalDataService;
        }

        public async Task<ICollection<Report>> GetReports()
        {
            if (_reports == null)
            {
                var reports = await _refitService.GetReports();
                await _personalDataService.SetHistoryExist(reports.Count > 0);
                _reports = reports;
            }
            return _reports;
        }

        public void MarkAsOutdated() => _reports = null;

        /// <summary>
        /// The next load, that of the history screen, brings the flag up to date.
        /// </summary>
        public async Task DeleteReport(Report report)
        {
            await _refitService.DeleteReport(report.Id);
            MarkAsOutdated();
        }
    }
}
