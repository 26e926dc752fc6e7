/*
 * Builds LINQ queries on DataQueryProvider and checks the SQL parts they become.
 * DataQuerySqlStatement and DataQuerySqlStatement2 turn Where, OrderBy, Select, Skip and Take into
 * filter, sort, column and paging text, with numbered {n} placeholders and a parameter list.
 * ToDbList runs such a query on the provider's connection, while the statement tests need no
 * connection.
 */
using System.Data;
using System.Linq;
using Microsoft.Data.Sqlite;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J8: LINQ queries to SQL parts, as 001's Fetch/Fetch2 build them, and read through ToDbList.</summary>
    public class DataQueryTests
    {
        [Fact]
        public async global::System.Threading.Tasks.Task ToDbListReadsTheFilteredSortedRows()
        {
            using var conn = new SqliteConnection("Data Source=:memory:");
            conn.Open();
            conn.Execute(DataAccessTests.Table);
            conn.Insert(new eTestRow { Id = 1, Name = "a", Count = 5 }, new eTestRow { Id = 2, Name = "b", Count = 1 },
                new eTestRow { Id = 3, Count = 9 }, new eTestRow { Id = 4, Name = "d", Count = 7, Done = true });
            // ToDbList runs its query on this connection.
            var provider = new DataQueryProvider { Connection = conn };

            int min = 2;
            // The captured local min becomes a parameter value, not SQL text.
            var query = provider.Query<eTestRow>().Where(r => r.Count > min && r.Name != null).OrderByDescending(r => r.Id);
            Assert.Equal(typeof(eTestRow), query.ElementType);
            // A Count above 2 plus a Name keeps Ids 1 and 4, since Id 3 has no Name; descending
            // order puts 4 first.
            Assert.Equal(new[] { 4, 1 }, query.ToDbList().Select(r => r.Id));
            Assert.Equal(new[] { 4, 1 }, (await query.ToDbListAsync()).Select(r => r.Id));
            Assert.Equal(new[] { 2 }, provider.Query<eTestRow>().Where(r => r.Name == "b").ToDbList().Select(r => r.Id));
            // Id 4 has Done set and Id 2 has a Count of 1, which leaves Ids 1 and 3.
            Assert.Equal(new[] { 1, 3 }, provider.Query<eTestRow>().Where(r => !r.Done && r.Count > min).ToDbList().Select(r => r.Id));
            var chained = provider.Query<eTestRow>().Where(r => r.Count > 1).Where(r => r.Name != "a");
            // Chained Where calls are joined with AND, and the placeholders keep counting across
            // them.
            Assert.Equal("[Count]>{0} AND [Name]<>{1}", new DataQuerySqlStatement(chained.Expression).Filter.ToString());
            // Id 3's NULL Name fails the <> test in SQL, so only Id 4 remains.
            Assert.Equal(new[] { 4 }, chained.ToDbList().Select(r => r.Id));
        }

        [Fact]
        public void StatementPartsForFetch()
        {
            // Statement parts can be built without a connection.
            var provider = new DataQueryProvider();
            string name = "x";
            var q = provider.Query<eTestRow>().Where(r => r.Id == 1 || (r.Name == name && r.Done == true))
                .OrderBy(r => r.Name).ThenByDescending(r => r.Id).Skip(20).Take(10);
            var s = new DataQuerySqlStatement(q.Expression);
            Assert.Equal("([Id]={0} OR ([Name]={1} AND [Done]={2}))", s.Filter.ToString());
            // The true compared with Done becomes the parameter 1.
            Assert.Equal(new object[] { 1, "x", 1 }, s.Parameters);
            Assert.Equal("[Name], [Id] DESC", s.Sort.ToString());
            Assert.Equal((20, 10), (s.Offset, s.Limit));
            // Empty strings are filtered as NULL.
            Assert.Equal("[Name] IS NULL", new DataQuerySqlStatement(provider.Query<eTestRow>().Where(r => r.Name == "").Expression).Filter.ToString());
        }

        [Fact]
        public void Statement2ReadsCapturedValuesAsParameters()
        {
            var provider = new DataQueryProvider();
            int min = 3;
            long big = 5;
            var q = provider.Query<eTestRow>().Where(r => r.Count > min && r.Id < big).OrderBy(r => r.Name).ThenBy(r => r.Count).ThenByDescending(r => r.When).ThenBy(r => r.Id)
                .Select(r => r.Id).Take(4);
            var s = DataQuerySqlStatement2.Parse(q.Expression);
            // This statement puts each comparison in parentheses, with spaces around the operator.
            Assert.Equal("(([Count] > {0}) AND ([Id] < {1}))", s.Filter);
            // Parameters keep their own types: the int 3 and the long 5.
            Assert.Equal(new object[] { 3, 5L }, s.Parameters);
            Assert.Equal("[Id]", s.Columns);
            // Every sort key carries ASC or DESC, and the keys are joined by commas without
            // spaces.
            Assert.Equal("[Name] ASC,[Count] ASC,[When] DESC,[Id] ASC", s.Sort);
            Assert.Equal(4, s.Limit);
            // An instance method on a column keeps the column as its first argument.
            Assert.Equal("(Trim([Name]) = {0})", DataQuerySqlStatement2.Parse(provider.Query<eTestRow>().Where(r => r.Name.Trim() == "a").Expression).Filter);
            var page = DataQuerySqlStatement2.Parse(provider.Query<eTestRow>().Take(10).Skip(5).Expression);
            // Skip after Take pages inside the first 10 rows, which leaves 5.
            Assert.Equal((5, 5), (page.Offset, page.Limit));
            page = DataQuerySqlStatement2.Parse(provider.Query<eTestRow>().Skip(5).Take(10).Expression);
            Assert.Equal((5, 10), (page.Offset, page.Limit));
            // A Take placed before Where is rejected, and Parse throws exactly System.Exception.
            Assert.Throws<global::System.Exception>(() => DataQuerySqlStatement2.Parse(provider.Query<eTestRow>().Take(3).Where(r => r.Count > min).Expression));
        }
    }
}
