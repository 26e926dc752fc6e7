using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace System.Data
{
    /// <summary>
    /// Query object that only holds an expression tree; enumerating it runs the provider.
    /// </summary>
    public class DataQuery<T> : IOrderedQueryable<T>
    {
        public Type ElementType
        {
            get
            {
                // Throws on every call, so any code that reads ElementType fails.
                throw new NotSupportedException();
            }
        }

        public Expression Expression { get; private set; }

        public IQueryProvider Provider { get; private set; }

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

        public DataQuery(IQueryProvider provider)
        {
            this.Provider = provider;
            // A root query refers to itself as a constant node, so later operators wrap this
            // object.
            this.Expression = Expression.Constant(this);
        }
    }

    /// <summary>
    /// Builds SQL parts from a query. The parts are computed but an empty list is returned.
    /// </summary>
    public static class DataQueryContext
    {
        public static DbList<T> ToDbList<T>(this IOrderedQueryable<T> query)
        {
            DataQuerySqlStatement queryStatement = new DataQuerySqlStatement(query.Expression);
            return new DbList<T>();
        }

        public static DbList<T> ToDbList<T>(this IQueryable<T> query)
        {
            DataQuerySqlStatement queryStatement = new DataQuerySqlStatement(query.Expression);
            // DataQueryProvider.Execute always throws, so this overload fails with that provider.
            query.Provider.Execute<T>(query.Expression);
            return new DbList<T>();
        }

        public async static System.Threading.Tasks.Task<DbList<T>> ToDbListAsync<T>(this IOrderedQueryable<T> query)
        {
            await System.Threading.Tasks.Task.CompletedTask;
            DataQuerySqlStatement queryStatement = new DataQuerySqlStatement(query.Expression);
            return new DbList<T>();
        }
    }

    /// <summary>
    /// Provider for DataQuery. Only the generic CreateQuery works; both Execute methods always
    /// throw.
    /// </summary>
    public class DataQueryProvider : IQueryProvider
    {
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
