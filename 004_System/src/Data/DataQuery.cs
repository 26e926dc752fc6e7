/*
 * Gives a LINQ query surface whose operators only build an expression tree, then turns that tree
 * into a SQL read on a DbConnection. DataQueryProvider.Query starts a DataQuery whose root is a
 * constant holding the query itself. Each Queryable operator calls the provider's generic
 * CreateQuery, which wraps the grown tree in another DataQuery. ToDbList or ToDbListAsync hands
 * the finished tree to DataQuerySqlStatement. It asks Options for the clause text and passes that,
 * with the collected parameter values, to the connection's Read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;

namespace System.Data
{
    public class DataQuery<T> : IOrderedQueryable<T>
    {
        public Type ElementType
        {
            get
            {
                return typeof(T);
            }
        }

        public Expression Expression { get; private set; }

        public IQueryProvider Provider { get; private set; }

        /// <summary>
        /// Enumeration hands the whole tree to Provider.Execute, so a DataQuery can be iterated
        /// directly only under a provider whose Execute returns a sequence.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return Provider.Execute<IEnumerable<T>>(Expression).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Provider.Execute<IEnumerable>(Expression).GetEnumerator();
        }

        public DataQuery(IQueryProvider provider, Expression expression)
        {
            this.Provider = provider;
            this.Expression = expression;
        }

        /// <summary>
        /// For a root query the tree is a constant holding this object. DataQuerySqlStatement
        /// writes nothing for it, because constants count only under Take or Skip.
        /// </summary>
        public DataQuery(IQueryProvider provider)
        {
            this.Provider = provider;
            this.Expression = Expression.Constant(this);
        }
    }

    /// <summary>
    /// Builds SQL parts from a query and reads the rows from the provider's connection.
    /// </summary>
    public static class DataQueryContext
    {
        public static DbList<T> ToDbList<T>(this IOrderedQueryable<T> query)
        {
            // Casting to IQueryable<T> selects the other overload rather than calling this one
            // again.
            return ToDbList((IQueryable<T>)query);
        }

        /// <summary>
        /// The provider must be a DataQueryProvider, or the cast throws InvalidCastException.
        /// Options runs before Parameters.ToArray() because C# evaluates arguments left to right,
        /// so the paging values it appends reach the command.
        /// </summary>
        public static DbList<T> ToDbList<T>(this IQueryable<T> query)
        {
            DataQuerySqlStatement queryStatement = new DataQuerySqlStatement(query.Expression);
            return ((DataQueryProvider)query.Provider).Connection.Read<T>("*", Options(queryStatement), queryStatement.Parameters.ToArray());
        }

        /// <summary>
        /// Follows the same flow as ToDbList through the async read, and is offered for ordered
        /// queries only.
        /// </summary>
        public async static System.Threading.Tasks.Task<DbList<T>> ToDbListAsync<T>(this IOrderedQueryable<T> query)
        {
            DataQuerySqlStatement queryStatement = new DataQuerySqlStatement(query.Expression);
            return await Async.DbConnectionExtensions.ReadAsync<T>(((DataQueryProvider)query.Provider).Connection, "*", Options(queryStatement), queryStatement.Parameters.ToArray());
        }

        /// <summary>
        /// The clauses in SQL order: WHERE, GROUP BY, ORDER BY, then paging (which needs the
        /// ORDER BY), whose counts are added to the statement's parameters.
        /// </summary>
        static string Options(DataQuerySqlStatement statement)
        {
            StringBuilder sb = new StringBuilder();
            if (statement.Filter.Length > 0)
                sb.AppendFormat(" WHERE {0}", statement.Filter);
            if (statement.GroupBy.Length > 0)
                sb.AppendFormat(" GROUP BY {0}", statement.GroupBy);
            if (statement.Sort.Length > 0)
                sb.AppendFormat(" ORDER BY {0}", statement.Sort);
            // Limit stays -1 until a Take sets it. OFFSET is written whenever FETCH is, since
            // FETCH NEXT needs it. Each placeholder index is the parameter count at that moment:
            // with filter values at {0} and {1}, Skip(20).Take(10) writes OFFSET {2} and FETCH
            // NEXT {3}, and appends 20 then 10.
            if (statement.Offset > 0 || statement.Limit >= 0)
            {
                sb.AppendFormat(" OFFSET {{{0}}} ROWS", statement.Parameters.Count);
                statement.Parameters.Add(statement.Offset);
            }
            if (statement.Limit >= 0)
            {
                sb.AppendFormat(" FETCH NEXT {{{0}}} ROWS ONLY", statement.Parameters.Count);
                statement.Parameters.Add(statement.Limit);
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Provider for DataQuery over Connection. Only the generic CreateQuery works; both Execute
    /// methods throw, as queries are run by ToDbList.
    /// </summary>
    public class DataQueryProvider : IQueryProvider
    {
        public DbConnection Connection { get; set; }

        public IQueryable CreateQuery(Expression expression)
        {
            throw new NotSupportedException();
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new DataQuery<TElement>(this, expression);
        }

        public object Execute(Expression expression)
        {
            throw new NotSupportedException();
        }

        public TResult Execute<TResult>(Expression expression)
        {
            throw new NotSupportedException();
        }

        public IQueryable<TElement> Query<TElement>()
        {
            return new DataQuery<TElement>(this);
        }
    }
}
