/*
 * Defines an abstract data-access backend: derived classes supply the server operations (reads,
 * writes, IDs, permissions, locks, mail), and the concrete members here build conveniences on top
 * of them. The shorter Read overloads all call the full abstract Read. The single-item writes wrap
 * the value in a one-item DbList whose item state tells Write what to do. The LINQ provider
 * members only create DataQuery objects, which the Fetch extensions later run. UserId is state
 * shared by the culture lookup and the remark helpers.
 */
using evlalin.Tools;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Data;
using System.Net.Mail;
using System.Globalization;

namespace evlalin
{
	public abstract class Access : IDisposable, IQueryProvider
	{
		#region Constructors and Basic Control

		/// <summary>
		/// An event handler that triggers when the access object has been disposed.
		/// </summary>
		public EventHandler<EventArgs> AccessDisposed;

		/// <summary>
		/// Only raises AccessDisposed; a derived override that skips the base call stops the event
		/// from firing.
		/// </summary>
		public virtual void Dispose()
		{
			// The null-conditional call makes disposal with no subscribers a no-op.
			AccessDisposed?.Invoke(this, new EventArgs());
		}

		#endregion

		#region Backend

		public abstract Task<DateTime> GetServerTimeAsync();

		public abstract Task<Transaction> TransactionDeleteItem(int txId, int lineNumber);

		public abstract Task<Transaction> TransactionAddItem(int txID, int userid, int sectionid, string items);

		public abstract Task<Transaction> TransactionAddFavItem(int txID, int sectionid, List<FavoriteItem> itmes);

		public abstract Task<XElement> Login(string email, string password);

		public abstract Task ResetCredentials(string email, string verificationCode, string password);

		public abstract Task<bool> TokenIsValid();

		/// <summary>
		/// Every shorter Read overload below ends here, passing an empty groupBy and an offset and
		/// limit of 0.
		/// </summary>
		public abstract Task<DbList<T>> Read<T>(string columns, string filter, string groupBy, string sort, int offset, int limit, params object[] parameters);

		public abstract Task<DbList<T>> ReadBase<T>(string sqlQuery, params object[] parameters);

		public abstract Task Write<T>(DbList<T> list);

		public abstract Task UpdateColumn(string tableName, string columnName, string value, string primaryKey, string keyValue);

		public abstract Task<int> CreateID(string name, int max = int.MaxValue, int count = 1);

		public abstract Task<DbListGroup> QueryGroup(params Query[][] queries);

		public abstract Task SaveGroup(DbListGroup listGroup);

		public abstract Task<DataSet> QuerySet(SetQuery setQuery);

		public abstract Task SendMail(MailMessage mm, params MailAttachment[] attachments);

		public abstract Task<Dictionary<Permission, bool>> GetUserPermissions(int userId);

		public abstract Task UpdateUserPermissions(int userId, Dictionary<Permission, bool> permissions);

		public abstract Task<bool> HasPermission(Permission permission);

		public abstract Task<int> DuplicateTransaction(int transactionId);

		public abstract Task<int[]> GetAllUsersWithPermission(Permission permission);

		public abstract Task NotifyOfWorkOrderProgress(int workOrderId, IEnumerable<WorkOrderProgress> progression);

		public abstract Task<bool> CanReadTable(string table);

		public abstract Task<bool> CanWriteTable(string table);

		public abstract Task<UserAccountData> GetUserAccountData(int userId);

		public abstract Task ResetUserAccountLockout(int userId);

		public abstract Task<int> BulkUpdateOrInsert<T>(string discoveryCriteria, IEnumerable<T> values, string createColumnId,
			Predicate<string> overwritePredicate, BulkUpdateMode mode = BulkUpdateMode.INSERT_OR_UPDATE);

		public abstract Task ResolveRevisions(int txId);

		public abstract Task<LockResult> LockResource(string resourceDescriptor);

		public abstract Task ReleaseResourceLock(string resourceDescriptor, int? userId = null);

		public abstract Task<LockResult> CouldLockResource(string resourceDescriptor);

		public abstract Task<LockResult> LockMultipleResources(IEnumerable<string> resourceDescriptors);

		public abstract Task ReleaseMultipleResourceLocks(IEnumerable<string> resourceDescriptors);

		#endregion

		#region Extended

		/// <summary>
		/// Bulk update would definitely lead to lock-escalation at backend
		/// since accessing row one by one might result in those transaction just eat up the entire
		/// database, so we chunkify it in the client side.
		/// </summary>
		public async Task<int> BulkUpdateOrInsertBuffered<T>(string discoveryCriteria,
			IEnumerable<T> values, string createColumnId, Predicate<string> overwritePredicate,
			BulkUpdateMode mode = BulkUpdateMode.INSERT_OR_UPDATE, int bufferingSize = 255)
		{
			// The same list instance is sent on each call and cleared only after that awaited call
			// finishes, so at most bufferingSize items go per call. For example, 600 values with
			// the default 255 give calls of 255, 255 and 90.
			var buffer = new List<T>();
			var totalChanges = 0;
			foreach (var i in values)
			{
				buffer.Add(i);
				// A bufferingSize of zero or less makes this true after every Add, so each item is
				// sent in its own call.
				if (buffer.Count >= bufferingSize)
				{
					totalChanges += await BulkUpdateOrInsert(discoveryCriteria, buffer, createColumnId, overwritePredicate, mode);
					buffer.Clear();
				}
			}
			// Flushes the remainder; empty input makes no backend call and returns 0.
			if (buffer.Count > 0)
			{
				totalChanges += await BulkUpdateOrInsert(discoveryCriteria, buffer, createColumnId, overwritePredicate, mode);
			}
			return totalChanges;
		}

		/// <summary>
		/// Get the utc server time converted to the specified timezone
		/// </summary>
		public virtual async Task<DateTime> GetServerTimeAsync(TimeZoneInfo timeZoneInfo)
		{
			// Relies on the parameterless overload returning a UTC time, since ConvertTimeFromUtc
			// treats its input as UTC.
			return TimeZoneInfo.ConvertTimeFromUtc(await GetServerTimeAsync(), timeZoneInfo);
		}

		#endregion

		#region Queries

		/// <summary>
		/// (Query) Retrieves a table in raw serialized result.
		/// </summary>
		/// <param name="filter">
		/// This statement is of the canonical form: `where x = {0} and y order by z'. If order
		/// clause is applied, it should contains a desent or accent order explicitly. The
		/// statement should not include the `WHERE' keyword itself.
		/// </param>
		/// <param name="parameters">
		/// Contains each parameter needed for the condtion, which will be substituted for every instantiation
		/// of {n} in condition.
		/// </param>
		public virtual async Task<DbList<T>> Read<T>(string columns = "*", string filter = "", string sort = "", params object[] parameters)
		{
			// Fixes groupBy to empty and both offset and limit to 0.
			return await Read<T>(columns, filter, "", sort, 0, 0, parameters);
		}

		public virtual async Task<DbList<T>> ReadAll<T>()
		{
			return await Read<T>("*", "", "");
		}

		public virtual async Task<DbList<T>> ReadWhere<T>(string condition, params object[] parameters)
		{

			// The condition is used as the filter, with its {n} placeholders filled from
			// parameters.
			return await Read<T>("*", condition, "", parameters);
		}

		#endregion

		#region Writes

		/// <summary>
		/// A helper method to make a call to `Write'
		/// </summary>
		public virtual async Task Insert<T>(T value)
		{
			var g = new DbList<T>();
			// The item is left unaccepted, unlike in Update and Delete below.
			g.Add(value);
			await Write(g);
		}

		/// <summary>
		/// A helper method to make a call to `Write'
		/// </summary>
		public virtual async Task Update<T>(T value)
		{
			var g = new DbList<T>();
			g.Add(value);
			// The item is marked as already stored before being set Modified, so Write issues an
			// update instead of an insert.
			g.AcceptChange(value);
			g.SetItemState(value, ItemState.Modified);
			await Write(g);
		}

		/// <summary>
		/// A helper method to make a call to `Write'
		/// </summary>
		public virtual async Task Delete<T>(T value)
		{
			var g = new DbList<T>();
			g.Add(value);
			// Accepting first makes the item count as stored, so the Remove that follows is a
			// tracked removal rather than dropping an unsaved item.
			g.AcceptChange(value);
			g.Remove(value);
			await Write(g);
		}

		#endregion

		#region Linq-Toolkit

		public virtual IQueryable<TElement> Query<TElement>()
		{
			// The query is bound to this provider; the Fetch extensions later cast the provider
			// back to Access to run it.
			return new DataQuery<TElement>(this);
		}

		#region Do-not-use because this kind of query is eagerly executed

		public virtual IQueryable CreateQuery(System.Linq.Expressions.Expression expression)
		{
			// Only the generic CreateQuery is supported, so expressions must carry a known element
			// type.
			throw new NotSupportedException();
		}

		#endregion

		public virtual IQueryable<TElement> CreateQuery<TElement>(System.Linq.Expressions.Expression expression)
		{
			// Queryable operators such as Where or Take call this to wrap the extended expression
			// in a new DataQuery on the same provider.
			return new DataQuery<TElement>(this, expression);
		}

		public virtual object Execute(System.Linq.Expressions.Expression expression)
		{
			throw new NotSupportedException();
		}

		public virtual TResult Execute<TResult>(System.Linq.Expressions.Expression expression)
		{
			// Queryable operators that return a value, such as First or Count, go through Execute
			// and so throw here; results come from the async Fetch extensions.
			throw new NotSupportedException();
		}

		#region Non-Standard linq extension

		public virtual SetQuery QuerySet()
		{
			return new SetQuery(this);
		}

		#region Culture

		public async Task<CultureInfo> GetCultureInfo()
		{
			// Reads only the Culture column of the current UserId's row; with no matching row the
			// name is null.
			var cultureName = (await Read<eUser>(columns: "[Culture]", filter: "[UserID] = {0}", sort: "", parameters: new object[] { UserId })).FirstOrDefault()?.Culture;
			cultureName = cultureName.CoalesceEmpty();
			// A null name yields null rather than a culture.
			if (cultureName == null)
			{
				return null;
			}
			// An unknown culture name makes GetCultureInfo throw CultureNotFoundException.
			return CultureInfo.GetCultureInfo(cultureName);
		}

		#endregion

		#endregion

		#endregion

		#region Helpers

		#region Work Order Remark

		/// <summary>
		/// Quickly register a remark.
		/// </summary>
		public async Task<eWorkOrderRemark> QuickWorkOrderRemarkInsert(int workOrderId, string remarkType, string content,
			string fileName = "", bool managerReview = false, bool isImportant = false, string userName = null, bool tagged = false)
		{
			// One UTC instant feeds both Time and TimeLocal, so the two always describe the same
			// moment.
			var now = DateTime.UtcNow;
			var remarkList = new DbList<eWorkOrderRemark>();
			var cc = new ChangeContext(this, nameof(eWorkOrder), workOrderId);
			// The list is attached before the remark is added, so the Add happens while the
			// context is tracking it.
			cc.Attach(remarkList);
			// The read also checks that the work order exists; a missing one throws before any ID
			// is created or anything is written.
			var workOrder = (await Read<eWorkOrder>("[TimeZone]", "[WorkOrderID] = {0}", "", workOrderId)).FirstOrDefault();
			if (workOrder == null) throw new ArgumentException(string.Format("No such work order with id of `{0}'.", workOrderId), nameof(workOrderId));
			// If the stored zone name doesn't resolve, the default zone is used for TimeLocal.
			var timeZone = TimeZones.GetTimeZone(workOrder.TimeZone) ?? TimeZones.Default;
			if (userName == null)
			{
				// A positive UserId is looked up by name; 0 or below is recorded as "System". A
				// lookup that finds no user leaves userName null.
				if (UserId > 0)
				{
					var userList = await Read<eUser>("[UserName]", "[UserID] = {0}", "", UserId);
					userName = userList.FirstOrDefault()?.UserName;
				}
				else
				{
					userName = "System";
				}
			}
			var remark = new eWorkOrderRemark
			{
				WorkOrderRemarkID = await CreateID("WorkOrderRemarkID"),
				WorkOrderID = workOrderId,
				UserID = UserId,
				UserName = userName,
				RemarkType = remarkType,
				Time = now,
				TimeLocal = TimeZoneInfo.ConvertTimeFromUtc(now, timeZone),
				Content = content,
				FileName = fileName,
				ManagerReviewRequested = managerReview,
				IsImportant = isImportant,
				Tagged = tagged
			};
			remarkList.Add(remark);
			// The notification goes out only after the commit succeeds; a failing commit throws
			// before any notification.
			await cc.Commit();
			await NotifyOfWorkOrderProgress(workOrderId, new WorkOrderProgress[] { WorkOrderProgress.NewRemark });
			return remark;
		}

		/// <summary>
		/// Updates an existing remark
		/// </summary>
		public async Task<eWorkOrderRemark> QuickWorkOrderRemarkUpdate(int remarkID, string remarkType,
			string content, bool managerReview = false, bool isImportant = false, bool tagged = false)
		{
			// A missing remark throws AppException before any context is created or anything is
			// changed.
			var remarkList = await Read<eWorkOrderRemark>("*", "WorkOrderRemarkID = {0}", "", remarkID);
			if (remarkList.Count == 0)
			{
				throw new AppException("Cannot find this remark");
			}
			var remark = remarkList[0];
			var workOrderId = remark.WorkOrderID;
			// The context is keyed on the remark's own work order and attached before the field
			// assignments, so those changes are made while tracked. Time, FileName and UserName
			// stay as stored.
			var cc = new ChangeContext(this, nameof(eWorkOrder), workOrderId);
			cc.Attach(remarkList);
			remark.Tagged = tagged;
			remark.RemarkType = remarkType;
			remark.Content = content;
			remark.ManagerReviewRequested = managerReview;
			remark.IsImportant = isImportant;
			await cc.Commit();
			// Edits are reported with the same NewRemark progress value as inserts.
			await NotifyOfWorkOrderProgress(workOrderId, new WorkOrderProgress[] { WorkOrderProgress.NewRemark });
			return remark;
		}

		#endregion

		public virtual async Task<bool> CanReadTable<T>()
		{
			var t = typeof(T);
			// The table name is the type's short CLR name; for example, CanReadTable<eUser>()
			// checks "eUser".
			return await CanReadTable(t.Name);
		}

		public virtual async Task<bool> CanWriteTable<T>()
		{
			var t = typeof(T);
			return await CanWriteTable(t.Name);
		}

		#endregion

		#region Landmarks

		/// <summary>
		/// Defaults to 0, which the remark insert records as "System"; it is also the key for the
		/// culture lookup and the UserID stamped on remarks.
		/// </summary>
		public int UserId { get; set; }

		#endregion
	}
}
