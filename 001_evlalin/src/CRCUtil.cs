using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// Everyday helpers: SQL filter fragments for Read, minute descriptions, and single-row lookups by id.
    /// </summary>
    public class CRCUtil
    {
        protected readonly Access m_access;

        public CRCUtil(Access access)
        {
            m_access = access ?? throw new ArgumentNullException(nameof(access));
        }

        /// <summary>
        /// Makes the filter "column in (id1,id2,...)". The list must not be empty.
        /// </summary>
        /// <param name="distinct">Whether repeated ids are written once.</param>
        public static string FormatIDFilter(string column, IEnumerable<int> ids, bool distinct = true)
        {
            return $"{column} in {SqlTools.AsSqlArray(distinct ? ids.Distinct() : ids)}";
        }

        /// <summary>
        /// Makes the filter "column in ('a','b',...)" with each value quoted as an SQL string, each once; nulls are left out. The list must not be empty.
        /// </summary>
        public static string FormatInFilter(string column, List<string> values)
        {
            return $"{column} in {SqlTools.AsSqlArray(values.Where(value => value != null).Distinct())}";
        }

        /// <summary>
        /// Makes the filter "column like '%word1%' and column like '%word2%' ..." for the words of <paramref name="keywords"/>, each quoted as an SQL string.
        /// </summary>
        public static string FormatKeyWordFilter(string column, string keywords)
        {
            var words = keywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).DefaultIfEmpty("");
            return string.Join(" and ", words.Select(word => $"{column} like {SqlTools.MakeString("%" + word + "%")}"));
        }

        /// <summary>
        /// Gets the int property <paramref name="propertyName"/> of each item, in order.
        /// </summary>
        public static List<int> ExtractIDList<T>(IEnumerable<T> list, string propertyName)
        {
            var property = typeof(T).GetProperty(propertyName);
            return list.Select(item => (int)property.GetValue(item)).ToList();
        }

        /// <summary>
        /// Describes a number of minutes for a report, e.g. "1d 2h 5m".
        /// </summary>
        public static string FormatMinuteDescription(int minutes)
        {
            return TimeSpan.FromMinutes(minutes).ToDisplay();
        }

        /// <summary>
        /// Sets a property of <paramref name="target"/> only when its value differs, so that an unchanged row raises no change.
        /// </summary>
        public static void AssignIfDifferent(object target, string propertyName, object value)
        {
            var property = target.GetType().GetProperty(propertyName);
            if (!Equals(property.GetValue(target), value))
                property.SetValue(target, value);
        }

        /// <summary>
        /// Reads the first row of <typeparamref name="T"/> that matches the filter, or null.
        /// </summary>
        public async Task<T> Get<T>(string filter, params object[] parameters)
        {
            return (await m_access.Read<T>("*", filter, "", parameters)).FirstOrDefault();
        }

        public Task<eUser> GetUser(int userId)
        {
            return Get<eUser>("UserID = {0}", userId);
        }

        public Task<eWarehouse> GetWarehouse(int warehouseId)
        {
            return Get<eWarehouse>("WarehouseID = {0}", warehouseId);
        }

        public Task<eTechnician> GetTechnician(int userId)
        {
            return Get<eTechnician>("UserID = {0}", userId);
        }

        public Task<vTechnician> GetTech(int userId)
        {
            return Get<vTechnician>("UserID = {0}", userId);
        }
    }

    /// <summary>
    /// The same helper as <see cref="CRCUtil"/> under the name some callers use.
    /// </summary>
    public class LANSARAUtil : CRCUtil
    {
        public LANSARAUtil(Access access)
            : base(access)
        {
        }
    }
}
