// Stands in for the product's API server: its own Access on the server side, 001's DbAccess
// (whose Transaction services, e.g. ResolveRevisions, are the server's code), with the reads and
// writes those services make run on the stand-in's SQLite store inside the request's transaction.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Data.SqlClient;
using System.Threading.Tasks;
using evlalin;

namespace EvlalinServer
{
    /// <summary>
    /// DbAccess for one request: Read, ReadBase, Write, QueryGroup, SaveGroup and CreateID go to the
    /// store (in the request's transaction, as the user of the session), and so do the reads of
    /// TransactionAddItem; DbAccess's own SQL Server connection is never opened.
    /// </summary>
    public class StoreAccess : DbAccess
    {
        readonly Store m_Store;
        readonly DbTransaction m_Trans;

        public StoreAccess(Store store, DbTransaction trans, int userId)
            : base(new SqlConnection())
        {
            m_Store = store;
            m_Trans = trans;
            UserId = userId;
        }

        public override Task<int> CreateID(string name, int max, int count)
        {
            return Task.FromResult(m_Store.CreateID(m_Trans, name, Math.Max(1, count)));
        }

        public override Task<DbList<T>> Read<T>(string columns, string filter, string groupBy, string sort, int offset, int limit, params object[] parameters)
        {
            var options = (string.IsNullOrEmpty(filter) ? "" : " WHERE " + filter) + (string.IsNullOrEmpty(groupBy) ? "" : " GROUP BY " + groupBy)
                + (string.IsNullOrEmpty(sort) ? "" : " ORDER BY " + sort);
            return Task.FromResult(m_Store.ReadList<T>(m_Trans, Store.Select(typeof(T).Name, columns, options, limit, offset), parameters));
        }

        public override Task<DbList<T>> ReadBase<T>(string sqlQueryString, params object[] parameters)
        {
            return Task.FromResult(m_Store.ReadList<T>(m_Trans, sqlQueryString, parameters));
        }

        public override Task Write<T>(DbList<T> list)
        {
            DbConnectionExtensions.Write(m_Store.Connection, m_Trans, list);
            return Task.CompletedTask;
        }

        public override Task<DbListGroup> QueryGroup(params Query[][] queries)
        {
            var group = new DbListGroup(this);
            foreach (var query in CollectionTools.FlattenArray(queries))
                group.Add(query.ResponseKey, Store.Generic(nameof(Store.ReadList), Store.EntityType(query.TableName))
                    .Invoke(m_Store, new object[] { m_Trans, Store.Select(query.TableName, "*", query.Filter), query.Parameters }));
            return Task.FromResult(group);
        }

        public override Task SaveGroup(DbListGroup listGroup)
        {
            foreach (var key in listGroup.Keys)
            {
                var list = listGroup.GetAsObject(key);
                typeof(DbConnectionExtensions).GetMethods().Single(m => m.Name == nameof(DbConnectionExtensions.Write) && m.GetParameters().Length == 3)
                    .MakeGenericMethod(list.GetType().GetGenericArguments()[0]).Invoke(null, new[] { m_Store.Connection, m_Trans, list });
            }
            listGroup.AcceptChanges();
            return Task.CompletedTask;
        }

        /// <summary>
        /// DbAccess.TransactionAddItem's steps with its reads on the store (DbAccess reads through its
        /// own connection): each listed item as often as it is listed, named and priced by the user's
        /// item memory or given a new memory, then its linked items once; totals; save.
        /// </summary>
        public override async Task<Transaction> TransactionAddItem(int txID, int userID, int sectionID, string items)
        {
            var transaction = new Transaction(this);
            await transaction.Open(txID);
            var ids = items.Split(',').Select(id => int.Parse(id.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture)).ToList();
            var distinct = ids.Distinct().Cast<object>().ToArray();
            foreach (var item in await Read<eItem>("*", "[ItemID] IN (" + string.Join(", ", distinct.Select((id, i) => "{" + i + "}")) + ")", "", distinct))
            {
                for (int i = 0; i < ids.Count(id => id == item.ItemID); i++)
                {
                    var memory = (await Read<eItemMemory>("*", "[UserID] = {0} AND [ItemID] = {1}", "", userID, item.ItemID)).FirstOrDefault();
                    if (memory != null)
                    {
                        if (!string.IsNullOrEmpty(memory.PersonalItemName))
                            item.ItemShortName = memory.PersonalItemName;
                        if (memory.PersonalUnitPriceCAD != 0.0M && transaction.Tx.CurrencyCode == "CAD")
                            item.UnitPrice = memory.PersonalUnitPriceCAD;
                        if (memory.PersonalUnitPriceUSD != 0.0M && transaction.Tx.CurrencyCode == "USD")
                            item.UnitPrice = memory.PersonalUnitPriceUSD;
                    }
                    else
                    {
                        await transaction.AddItemMemory(item, userID);
                    }
                    await transaction.AddItem(item, 1, sectionID, 0, 0);
                }
                foreach (var linked in await Read<eItem>("*", "[ItemID] IN (SELECT [ItemID] FROM [eLinkItem] WHERE [LinkItemID] = {0})", "", item.ItemID))
                    await transaction.AddItem(linked, 1, sectionID, 0, 0);
            }
            await transaction.CalculateTotal();
            await transaction.Save();
            return transaction;
        }
    }
}
