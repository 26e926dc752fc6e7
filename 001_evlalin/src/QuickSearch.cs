using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// In-memory lookups over whole tables that reports consult row by row: coverage details and technicians.
    /// Each table is read once by its Init method.
    /// </summary>
    public class QuickSearch
    {
        private readonly Access m_access;
        private Dictionary<(int, string), eCoverageDetail> m_coverageDetails = new Dictionary<(int, string), eCoverageDetail>();
        private Dictionary<int, eTechnician> m_techMap = new Dictionary<int, eTechnician>();

        public QuickSearch(Access access)
        {
            m_access = access;
        }

        /// <summary>
        /// Reads every coverage detail, keyed by coverage and day name.
        /// </summary>
        public async Task InitCoverage()
        {
            m_coverageDetails = (await m_access.Read<eCoverageDetail>("*", "", ""))
                .GroupBy(detail => (detail.CoverageID, detail.Day?.ToUpperInvariant()))
                .ToDictionary(group => group.Key, group => group.First());
        }

        /// <summary>
        /// Reads every technician, keyed by user.
        /// </summary>
        public async Task InitTechMap()
        {
            m_techMap = (await m_access.Read<eTechnician>("*", "", "")).ToDictionary(tech => tech.UserID);
        }

        /// <summary>
        /// Gets the detail of a coverage for a day (a <see cref="CoverageDay"/> name), or null when it has none.
        /// </summary>
        public eCoverageDetail GetCoverageDetail(int coverageId, string coverageDayName)
        {
            return m_coverageDetails.TryGetValue((coverageId, coverageDayName?.ToUpperInvariant()), out var detail) ? detail : null;
        }

        /// <summary>
        /// Gets the technician of a user, or null when the user is not a technician.
        /// </summary>
        public eTechnician GetTechnician(int userId)
        {
            return m_techMap.TryGetValue(userId, out var tech) ? tech : null;
        }
    }
}
