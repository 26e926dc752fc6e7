/*
 * Implements the data-access operations over one SQL Server connection that the instance owns and
 * disposes. Most methods run their query synchronously and return an already completed Task. Reads
 * build WHERE, GROUP BY, ORDER BY and paging clauses for the connection's Read<T> extension.
 * Writes turn a list's change set into XML, load it into an empty DataTable that has the target
 * table's schema, and save that table inside a transaction. The transaction-editing methods open a
 * Transaction built on this access, change it, recalculate totals and save it, and
 * ResolveRevisions then stores a running total for each revision number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;



namespace evlalin
{
    public class DbAccess : Access
    {
        /// <summary>
        /// Owned by this instance from construction and disposed together with it.
        /// </summary>
        private SqlConnection Connection { get;  set; }


        /// <summary>
        /// A null connection is rejected with ArgumentException rather than ArgumentNullException.
        /// </summary>
        public DbAccess(SqlConnection connection) =>
            Connection = connection ?? throw new ArgumentException("connection cannot be null");
        
        

       
        public override void Dispose()
        {
            // The base is disposed first; the connection is released last, after which no method
            // on this instance can reach the database.
            base.Dispose();
            Connection.Dispose();
        }

        public override Task<int> CreateID(string name, int max, int count)
        {
            // The ID is produced by the connection's CreateID extension, and its synchronous
            // result is wrapped in a completed Task.
            var result = Connection.CreateID(name, max, count);
            return Task.FromResult(result);
        }

        #region Not implemented

        public override Task<DateTime> GetServerTimeAsync() => throw new NotImplementedException();

        public override Task<Dictionary<Permission, bool>> GetUserPermissions(int userId)
        {
            // Only the PermissionName column is read for the user's rows, so the result lists
            // granted permissions only.
            var permission = Connection.Read<ePermission>("PermissionName", @"WHERE [UserID] = {0}", userId);
            var permList = new Dictionary<Permission, bool>();

            // Every stored name becomes a key mapped to true, and a duplicate name just sets the
            // same key again. Enum.Parse throws ArgumentException for a name that is not a
            // Permission member, and no entry is ever false.
            foreach (ePermission item in permission)
            {
                permList[(Permission)Enum.Parse(typeof(Permission), item.PermissionName)] = true;
            }

            return Task.FromResult(permList);
        }

        public override Task<bool> HasPermission(Permission permission)
        {
            // UserId is the inherited current user, not a parameter; the permission is granted
            // when at least one matching row exists.
            var allowed = Connection.Read<ePermission>(
                "*",
                @"WHERE [UserID] = {0} AND [PermissionName] = {1}",
                UserId, permission.ToString());
            return Task.FromResult(allowed.Count > 0);
        }

        public override Task<XElement> Login(string email, string password) => throw new NotImplementedException();

       
        #endregion

        /// <summary>
        /// Each query's TableName must name a type in the evlalin namespace; Type.GetType is asked
        /// to throw when it does not.
        /// </summary>
        public override Task<DbListGroup> QueryGroup(params Query[][] queries)
        {
            var listGroup = new DbListGroup(this);

            // flatten and process queries
            foreach (var query in CollectionTools.FlattenArray(queries))
            {
                // read data - but since it's of unknown type, call Read<T> by reflection. Type T not known in compile time, use the result type for relevant info.
                var listObject = ReflectionTools.InvokeStatusGenericWithTypes<object>(typeof(DbConnectionExtensions), nameof(DbConnectionExtensions.Read),
                    new Type[] { Type.GetType("evlalin." + query.TableName, true) },
                    Connection, "*", query.Filter, query.Parameters);

                // store data
                listGroup.Add(query.ResponseKey, listObject);
            }

            // return constructed data
            return Task.FromResult(listGroup);
        }

        public override Task<DataSet> QuerySet(SetQuery setQuery)
        {
            var dataSet = new DataSet();

            // check compliance
            if (setQuery.GetQueryElements().Any(element => string.IsNullOrEmpty(element.TableName)))
            {
                throw new InvalidOperationException(
                    $"{nameof(DbAccess)}.{nameof(QuerySet)} does not support queries with inferred table names.");
            }

            // run queries into dataset
            foreach (var element in setQuery.GetQueryElements())
            {
                var resultTable = Connection.QueryTable(element.QueryText, element.Parameters);
                // The name is set before Add because a DataSet keys its tables by name. Two
                // elements with the same TableName make Tables.Add throw DuplicateNameException.
                resultTable.TableName = element.TableName;
                dataSet.Tables.Add(resultTable);
            }

            // return constructed data
            return Task.FromResult(dataSet);
        }

        public override Task<DbList<T>> Read<T>(string columns, string filter, string groupBy, string sort, int offset, int limit, params object[] parameters)
        {
            // Each clause is appended only when its text is non-empty. For filter "[A] = 1" and
            // sort "[B]" the text is " WHERE [A] = 1 ORDER BY [B]".
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(filter))
                sb.AppendFormat(" WHERE {0}", filter);
            if (!string.IsNullOrEmpty(groupBy))
                sb.AppendFormat(" GROUP BY {0}", groupBy);
            if (!string.IsNullOrEmpty(sort))
                sb.AppendFormat(" ORDER BY {0}", sort);
            // Paging is added when offset is above zero, or limit with a sort; OFFSET
            // also needs the ORDER BY given in sort. A limit without a sort becomes TOP.
            if (offset > 0 || limit > 0 && !string.IsNullOrEmpty(sort))
            {
                sb.AppendFormat(" OFFSET {0} ROWS", offset);
                if (limit > 0)
                    sb.AppendFormat(" FETCH FIRST {0} ROWS ONLY", limit);
            }
            else if (limit > 0)
                columns = $"TOP {limit} {columns}";

            return Task.FromResult(Connection.Read<T>(columns, sb.ToString(), parameters));
        }

        public override Task<DbList<T>> ReadBase<T>(string sqlQueryString, params object[] parameters)
        {
            // The command and the reader are disposed when the method returns, so the list is
            // built from reader.Read<T>() while the reader is still open.
            using (var command = Connection.CreateDbCommand(null, sqlQueryString, parameters))
            using (var reader = command.ExecuteReader())
            {
                {
                    return Task.FromResult(DbList<T>.FromEnumerable(reader.Read<T>()));
                }
            }
        }

        public override Task ResetCredentials(string email, string verificationCode, string password) => throw new NotImplementedException();

        public override Task SaveGroup(DbListGroup listGroup)
        {
            // store tables
            using (var transaction = Connection.BeginTransaction())
            {
                // store tables
                foreach (var listName in listGroup.Keys)
                {
                    // get list object
                    object listObject = listGroup.GetAsObject(listName);

                    // segregate change set to xml
                    var xChangeSet = ReflectionTools.Invoke<object, IEnumerable<XElement>>(listObject, "ChangesToXml");

                    // get DataTable schema
                    var dataTable = transaction.QueryTable($"SELECT * FROM [{listName}] WHERE 1=0");
                    dataTable.TableName = listName;
                    dataTable.XmlWrite(xChangeSet);
                    Connection.SaveTable(transaction, dataTable);
                }

                // commit
                transaction.Commit();
            }

            // reset changes
            listGroup.AcceptChanges();

            return Task.CompletedTask;
        }

        public override Task<int[]> GetAllUsersWithPermission(Permission permission) => throw new NotImplementedException();
        public override Task NotifyOfWorkOrderProgress(int workOrderId, IEnumerable<WorkOrderProgress> progression) => throw new NotImplementedException();

        public override Task SendMail(MailMessage mm, params MailAttachment[] attachments) => throw new NotImplementedException();

        public override Task<bool> TokenIsValid() => throw new NotImplementedException();

        public override Task<bool> CanReadTable(string table) => throw new NotImplementedException();

        public override Task<bool> CanWriteTable(string table) => throw new NotImplementedException();

        public override Task<UserAccountData> GetUserAccountData(int userId) => throw new NotImplementedException();

        public override Task ResetUserAccountLockout(int userId) => throw new NotImplementedException();
        #region v5 Access

        /// <summary>
        /// items is a comma-separated list of item IDs; an ID that appears more than once adds that
        /// item once per appearance.
        /// </summary>
        public override async Task<Transaction> TransactionAddItem(int txID, int userID, int sectionID, string items)
        {
            var transaction = new Transaction(this);
            await transaction.Open(txID);

            //count how many items we will add
            Dictionary<int, int> itemIdList = new Dictionary<int, int>();
            // Each ID is trimmed and parsed with the invariant culture, and an empty or
            // non-numeric entry makes int.Parse throw FormatException. For "3, 5, 3" the counts
            // become {3: 2, 5: 1}.
            foreach (var str in items.Split(',').Select(str => int.Parse(str.Trim(),NumberStyles.Number,CultureInfo.InvariantCulture)))
            {
                if (!itemIdList.TryGetValue(str, out int value))
                    value = 0;
                itemIdList[str] = ++value;
            }

            // The IN query returns each distinct item once, so the counts from the dictionary
            // decide how many lines each item gets.
            var itemEntities = Connection.Read<eItem>("*", "WHERE [ItemID] IN (" + items + ")");
            foreach (var item in itemEntities)
            {
                // memory store
                for (int i = 0; i < itemIdList[item.ItemID]; i++)
                {
                    // The user's per-item memory supplies a personal short name and prices. A
                    // personal price replaces UnitPrice only when it is non-zero and matches the
                    // transaction's currency, CAD or USD.
                    var data = Connection.Read<eItemMemory>("*", "WHERE [UserID] = {0} And [ItemID] = {1}", userID, item.ItemID);
                    if (data.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(data.First().PersonalItemName))
                        { item.ItemShortName = data.First().PersonalItemName; }
                        if (data.First().PersonalUnitPriceCAD != 0.0M && transaction.Tx.CurrencyCode == "CAD")
                        { item.UnitPrice = data.First().PersonalUnitPriceCAD; }
                        if (data.First().PersonalUnitPriceUSD != 0.0M && transaction.Tx.CurrencyCode == "USD")
                        { item.UnitPrice = data.First().PersonalUnitPriceUSD; }
                    }
                    else
                    {
                        // With no memory row for this user and item, one is created from the item
                        // through the transaction.
                        await transaction.AddItemMemory(item, userID);
                    }
                    // Each repetition adds a separate line of quantity 1, carrying any personal
                    // name or price set above.
                    await transaction.AddItem(item, 1, sectionID, 0, 0);

                }
                // Linked items are those whose eLinkItem row points at this item through
                // LinkItemID. They are added once per distinct item, however many times its ID was
                // listed.
                var linkItemEntities = Connection.Read<eItem>("*", "WHERE [ItemID] IN (SELECT [ItemID] FROM [eLinkItem] WHERE [LinkItemID] = {0})", item.ItemID);
                foreach (var itemForeign in linkItemEntities)
                {
                    await transaction.AddItem(itemForeign, 1, sectionID, 0, 0);
                }
            }
            // Totals are recalculated once, after all lines are in, and the transaction is saved
            // with them.
            await transaction.CalculateTotal();
            await transaction.Save();

            return await Task.FromResult(transaction);
        }

        public override async Task<Transaction> TransactionAddFavItem(int txID, int sectionID, List<FavoriteItem> items)
        {
            var transaction = new Transaction(this);
            await transaction.Open(txID);

            foreach (var item in items)
            {
                //get unit price from Item Category
                var favoriteCategoryID = item.FavoriteCategoryID;
                var lineno = item.LineNumber;
                // The favorite's category and line number select one row of vFavoriteCategoryItem;
                // a favorite with no matching row is skipped without error.
                var vFavoriteCategoryItems = await Query<vFavoriteCategoryItem>().Where(m => m.FavoriteItemCategoryID == favoriteCategoryID && m.LineNumber == lineno).FetchOne();
                if (vFavoriteCategoryItems != null)
                {
                    // Each found favorite adds one line of quantity 1 to the given section.
                    await transaction.AddFavItem(vFavoriteCategoryItems, 1, sectionID, 0, 0);
                }
            }

            await transaction.CalculateTotal();
            await transaction.Save();
            return await Task.FromResult(transaction);
        }

        public override async Task<Transaction> TransactionDeleteItem(int txId, int lineNumber)
        {
            Transaction transaction = new Transaction(this);
            await transaction.Open(txId);
            // The line is removed before totals are recalculated, so the saved totals no longer
            // include it.
            transaction.DeleteDetail(lineNumber);
            await transaction.CalculateTotal();
            await transaction.Save();
            return await Task.FromResult(transaction);
        }

        public override Task UpdateColumn(string tableName, string columnName, string value, string primaryKey, string keyValue)
        {
            // Identifiers are bracketed with any ] doubled, so "a]b" becomes [a]]b]. The doubled
            // braces survive string.Format as {0} and {1}, giving for example "UPDATE [eItem] SET
            // [Name] = {0} WHERE [ItemID] = {1}", with value and keyValue supplied to Execute.
            string sqlStatement = string.Format("UPDATE [{0}] SET [{1}] = {{0}} WHERE [{2}] = {{1}}",
                tableName?.Replace("]", "]]"), columnName?.Replace("]", "]]"), primaryKey?.Replace("]", "]]"));

            using (var transaction = Connection.BeginTransaction())
            {
                try
                {
                    transaction.Execute(sqlStatement, value, keyValue);
                    transaction.Commit();
                }
                catch
                {
                    // A failed statement is rolled back before the exception is rethrown to the
                    // caller.
                    transaction.Rollback();
                    throw;
                }
            }

            return Task.CompletedTask;
        }

        public override Task UpdateUserPermissions(int userId, Dictionary<Permission, bool> permissions)
        {
            List<ePermission> sel = new List<ePermission>();
            List<ePermission> desel = new List<ePermission>();
            // Keys mapped to true are collected for upsert and keys mapped to false for deletion;
            // permissions missing from the dictionary are left unchanged.
            foreach (Permission item in permissions.Keys)
            {
                var ePerm = new ePermission { PermissionName = item.ToString(), UserID = userId };
                if (permissions[item] == true)
                {
                    sel.Add(ePerm);
                }
                else
                {
                    desel.Add(ePerm);
                }
            }
            using (var transaction = Connection.BeginTransaction())
            {
                // Upserts run before deletes, all in one transaction that is committed once at the
                // end.
                foreach (var perm in sel) { transaction.UpdateOrInsert(perm); }
                foreach (var perm in desel) { transaction.Delete(perm); }
                transaction.Commit();
            }

            return Task.CompletedTask;
        }

        public override Task Write<T>(DbList<T> list)
        {
            using (var transaction = Connection.BeginTransaction())
            {
                try
                {
                    // segregate change set to xml
                    var xChangeSet = list.ChangesToXml();

                    // get DataTable structure, convert change set into XML schema, and perform save
                    var dataTable = transaction.QueryTable("SELECT * FROM " + typeof(T).Name + " WHERE 1=0");
                    dataTable.TableName = typeof(T).Name;
                    dataTable.XmlWrite(xChangeSet);
                    Connection.SaveTable(transaction, dataTable);


                    // commit
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }

            return Task.CompletedTask;
        }

        public override Task<int> DuplicateTransaction(int txId)
        {
            throw new NotImplementedException();
        }

        public override Task<int> BulkUpdateOrInsert<T>(string discoveryCriteria, IEnumerable<T> values, string createColumnId, Predicate<string> overwritePredicate, BulkUpdateMode mode = BulkUpdateMode.INSERT_OR_UPDATE)
        {
            throw new NotImplementedException();
        }

        public override async Task ResolveRevisions(int txId)
        {
            Transaction transaction = new Transaction(this);
            await transaction.Open(txId);

            //Any Transactions without revision records, force generate.
            //compare revisio for each level
            int highestRevisionNumber = Math.Max(transaction.Details.Maximum(detail => detail.Revision), transaction.Revisions.Maximum(revision => revision.Revision));
            var previousTotals = new Tuple<decimal, decimal>(0.0m, 0.0m);
            for (var i = 0; i <= highestRevisionNumber; i++)
            {
                // Each step gets the (Total, Subtotal) of the step before it, which it needs to
                // compute its differences.
                previousTotals = await ResolveIndividualRevision(transaction, i, previousTotals);
            }
            //to disk.
            await Write(transaction.Revisions);
        }

        //a sub part of de ResolveRevisions
        private async Task<Tuple<decimal, decimal>> ResolveIndividualRevision(Transaction transaction, int revisionNumber, Tuple<decimal, decimal> previousTotals)
        {
            // A revision number with no record gets a new one, stamped with the transaction's
            // status and salesperson, the current user and the UTC time.
            eTxRevision revision = transaction.Revisions.FirstOrDefault(rev => rev.Revision == revisionNumber);

            if (revision == null)
            {
                revision = new eTxRevision()
                {
                    TxID = transaction.Tx.TxID,
                    Revision = revisionNumber,
                    Status = transaction.Tx.Status,
                    CreateTime = DateTime.UtcNow,
                    SalesPersonID = transaction.Tx.SalesPersonID,
                    UserID = transaction.Access.UserId,
                };
                transaction.Revisions.Add(revision);
            }

            Transaction cloneOfTx = transaction.Clone();
            // The clone keeps only details with revision at most revisionNumber, so each
            // revision's totals are cumulative and the original transaction is not changed.
            cloneOfTx.RemoveDetail((source) => { return source.Revision > revisionNumber; });
            await cloneOfTx.CalculateTotal();
            revision.Total = cloneOfTx.Tx.Total;
            revision.Subtotal = cloneOfTx.Tx.Subtotal;
            if (revisionNumber == 0)
            {
                // Revision 0 gets its own totals as the difference. Later revisions subtract the
                // previous cumulative totals, so totals of 100 then 130 give a difference of 30 at
                // revision 1.
                revision.Difference = revision.Total;
                revision.SubtotalDifference = revision.Subtotal;
            }
            else
            {
                revision.Difference = revision.Total - previousTotals.Item1;
                revision.SubtotalDifference = revision.Subtotal - previousTotals.Item2;
            }

            return new Tuple<decimal, decimal>(revision.Total, revision.Subtotal);
        }

        public override Task<LockResult> LockResource(string resourceDescriptor) => throw new NotImplementedException();
        public override Task ReleaseResourceLock(string resourceDescriptor, int? userId = null) => throw new NotImplementedException();
        public override Task<LockResult> CouldLockResource(string resourceDescriptor) => throw new NotImplementedException();
        public override Task<LockResult> LockMultipleResources(IEnumerable<string> resourceDescriptors) => throw new NotImplementedException();
        public override Task ReleaseMultipleResourceLocks(IEnumerable<string> resourceDescriptors) => throw new NotImplementedException();
        #endregion
    }
}
