/*
 * Picks a tax code ID for a location. For Canada it first looks for exactly one eTaxCode record
 * for the province with no city. Otherwise, and for every other country, it ranks the tax codes of
 * eStore rows at the same country, province and city by how many stores use each. If that finds
 * nothing, it repeats the ranking for stores in the province that have no city.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class TaxCodeGuesser
    {
        public Access Access { get; private set; }

        public TaxCodeGuesser(Access access)
        {
            this.Access = access ?? throw new ArgumentNullException(nameof(access));
        }

        public async Task<int> Guess(eWorkOrder workOrderHeader)
        {
            if (workOrderHeader == null) { throw new ArgumentNullException(nameof(workOrderHeader)); }

            // Null fields become empty strings, so a missing country never matches "Canada" and
            // takes the statistical path.
            return await this.Guess(workOrderHeader.Country ?? "", workOrderHeader.Province ?? "", workOrderHeader.City ?? "");
        }

        public async Task<int> Guess(string country, string province, string city)
        {
            // The comparison is exact and case-sensitive, so "canada" is not treated as Canada.
            if (country == "Canada")
            {
                return await GuessInCanada(province, city);
            }

            return await GuessStatisticallyWithCity(country, province, city);
        }

        private async Task<int> GuessInCanada(string province, string city)
        {
            var taxCode = await this.Access.Read<eTaxCode>(
                "*",
                @"[Country] = {0} AND [Province] = {1} AND ([City] IS NULL OR [City] = '')",
                "",
                new object[] { "Canada", province });

            // Only a unique match is accepted; zero or several matching rows fall back to store
            // statistics for the province.
            if (taxCode.Count == 1)
            {
                return taxCode.FirstOrFail().TaxCodeID;
            }

            return await GuessStatisticallyWithoutCity("Canada", province);
        }

        private async Task<int> GuessStatisticallyWithCity(string country, string province, string city)
        {
            // Rows come ordered by store count, descending, so the first non-null TaxCodeID is the
            // most used one. For example, five stores on code 3 and two on code 7 give 3. An empty
            // result yields 0, not null, because Select produces plain ints.
            int? result = (await this.Access.QuerySet().Query(
                   @"SELECT [TaxCodeID], COUNT([StoreID]) AS [Count]
                      FROM [eStore]
                      WHERE [Country] = {0}
                        AND [Province] = {1}
                        AND [City] = {2}
                      GROUP BY [TaxCodeID]
                      ORDER BY [Count] DESC",
                   country ?? "",
                   province ?? "",
                   city ?? "")
                .Fetch())
                .Tables["eStore"].Rows.Cast<DataRow>()
                .Where(
                    row => !row.IsNull("TaxCodeID")
                )
                .Select(
                    row => (int)row["TaxCodeID"]
                )
                .FirstOrDefault();

            // A 0 from an empty result fails this test, so the search widens to stores in the
            // province with no city.
            if (result > 0)
            {
                return result.GetValueOrDefault();
            }

            return await GuessStatisticallyWithoutCity(country, province);
        }

        private async Task<int> GuessStatisticallyWithoutCity(string country, string province)
        {
            // Uses the same ranking as the city query, and returns 0 when no store rows match.
            return (await this.Access.QuerySet().Query(
                   @"SELECT [TaxCodeID], COUNT([StoreID]) AS [Count]
                      FROM [eStore]
                      WHERE [Country] = {0}
                        AND [Province] = {1}
                        AND ([City] = '' OR [City] IS NULL)
                      GROUP BY [TaxCodeID]
                      ORDER BY [Count] DESC",
                   country ?? "",
                   province ?? "")
                .Fetch())
                .Tables["eStore"].Rows.Cast<DataRow>()
                .Where(
                    row => !row.IsNull("TaxCodeID")
                )
                .Select(
                    row => (int)row["TaxCodeID"]
                )
                .FirstOrDefault();
        }
    }
}
