using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// A set of free SQL queries, each answered as one table of a <see cref="DataSet"/>.
    /// Built fluently: <c>access.QuerySet().Query(sql, p...).Named("Table").Fetch()</c>.
    /// </summary>
    public class SetQuery
    {
        /// <summary>
        /// One query of the set. TableName is null when the query was not named; the backend then infers it.
        /// </summary>
        public class Element
        {
            public string TableName { get; internal set; }
            public string QueryText { get; }
            public object[] Parameters { get; }

            public Element(string queryText, object[] parameters)
            {
                QueryText = queryText;
                Parameters = (object[])parameters.Clone();
            }
        }

        private readonly Access Access;
        private readonly List<Element> Elements = new List<Element>();

        public SetQuery(Access access)
        {
            Access = access;
        }

        /// <summary>
        /// Adds a query; {n} in the text refers to parameters[n].
        /// </summary>
        public SetQuery Query(string queryText, params object[] parameters)
        {
            Elements.Add(new Element(queryText, parameters));
            return this;
        }

        /// <summary>
        /// Names the table that answers the last query added.
        /// </summary>
        public SetQuery Named(string tableName)
        {
            if (Elements.Count == 0)
                throw new System.InvalidOperationException("Named must follow a Query.");
            Elements[Elements.Count - 1].TableName = tableName;
            return this;
        }

        public IEnumerable<Element> GetQueryElements()
        {
            return Elements;
        }

        /// <summary>
        /// Runs the queries through the access.
        /// </summary>
        public Task<DataSet> Fetch()
        {
            return Access.QuerySet(this);
        }
    }
}
