/*
 * Runs queries built by Access.Query by casting them back to DataQuery and their provider to
 * Access. Each translates the expression into SQL fragments and passes them to the full Read
 * overload. Fetch and Fetch2 differ only in the translator used, and Fetch2 also takes its column
 * list from the parsed statement. FetchOne adds Take(1) and then calls Fetch.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public static class AccessExtensions
	{
		/// <summary>
		/// Run this query against the access object that provides it
		/// </summary>
		public static async Task<DbList<T>> Fetch<T>(this IQueryable<T> q, string columns = "*")
		{
			// Any IQueryable that isn't a DataQuery backed by an Access, such as a LINQ-to-objects
			// query, throws InvalidCastException here.
			var access = (Access)((DataQuery<T>)q).Provider;
			var statement = new DataQuerySqlStatement(q.Expression);
			return await access.Read<T>(columns, statement.Filter.ToString(), statement.GroupBy.ToString(), statement.Sort.ToString(),
				statement.Offset, statement.Limit, statement.Parameters.ToArray());
		}

		/// <summary>
		/// Try to take the first value from this SQL query
		/// </summary>
		public static async Task<T> FetchOne<T>(this IQueryable<T> q, string columns = "*", bool assertOne = false)
		{
			// Take(1) is added to the expression before translation, so the limit is sent with the
			// request.
			var list = await q.Take(1).Fetch(columns: columns);
			if (assertOne)
			{
				return list.FirstOrFail();
			}
			return list.FirstOrDefault();
		}

		public static async Task<DbList<T>> Fetch2<T>(this IQueryable<T> q)
		{
			var access = (Access)((DataQuery<T>)q).Provider;
			var statement = DataQuerySqlStatement2.Parse(q.Expression);
			return await access.Read<T>(statement.Columns, statement.Filter, statement.GroupBy, statement.Sort,
				statement.Offset, statement.Limit, statement.Parameters.ToArray());
		}
	}
}
