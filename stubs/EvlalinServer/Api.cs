// Stands in for the product's API server: answers each request that 001's HttpAccess sends.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using evlalin;

namespace EvlalinServer
{
    /// <summary>
    /// Runs one <c>&lt;Request Code="…"/&gt;</c> against the store for the session's user and
    /// returns its <c>&lt;Response/&gt;</c>. Errors are thrown; the caller puts them in the reply.
    /// </summary>
    public class Api
    {
        static readonly TimeSpan SessionLifetime = TimeSpan.FromHours(12);
        static readonly TimeSpan LockLifetime = TimeSpan.FromMinutes(30);

        readonly Store m_Store;
        readonly Mailer m_Mailer;
        readonly string m_StorageDir;

        public List<string> Notifications { get; } = new List<string>();

        public Api(Store store, Mailer mailer, string storageDir)
        {
            m_Store = store;
            m_Mailer = mailer;
            m_StorageDir = Path.GetFullPath(storageDir);
        }

        DbConnection Db => m_Store.Connection;

        /// <summary>
        /// The user whose unexpired session has this token, or null.
        /// </summary>
        public int? SessionUser(string token, DbTransaction trans = null)
        {
            if (string.IsNullOrEmpty(token))
                return null;
            var session = m_Store.ReadList<eUserSession>(trans, "SELECT * FROM [eUserSession] WHERE [SessionToken] = {0} AND [SessionExpiry] > {1}",
                token, DateTime.UtcNow).FirstOrDefault();
            return session?.UserID;
        }

        /// <summary>
        /// Login, CreateTemporaryPassword, ResetCredentials and TokenIsValid need no session.
        /// </summary>
        public static bool NeedsSession(string code)
        {
            return code != "Login" && code != "CreateTemporaryPassword" && code != "ResetCredentials" && code != "TokenIsValid";
        }

        public XElement Handle(XElement request, int userId, string token, string clientDescriptor, string address)
        {
            var response = System.Net.HttpExtensions.CreateResponse();
            var code = request.GetAttrValue<string>("Code");
            var readOnly = request.Attribute("ReadOnly") != null && request.GetAttrValue<bool>("ReadOnly");
            using (var trans = Db.BeginTransaction())
            {
                switch (code)
                {
                    case "Login": Login(trans, request, response, clientDescriptor, address); break;
                    case "ChangePassword": ChangePassword(trans, request, userId); break;
                    case "CreateTemporaryPassword": CreateTemporaryPassword(trans, request); break;
                    case "ResetCredentials": ResetCredentials(trans, request); break;
                    case "TokenIsValid": response.SetElemValue("Value", SessionUser(token, trans) != null); break;
                    case "GetServerTime": response.SetElemValue("Value", DateTime.UtcNow); break;
                    case "Read": Read(trans, request, response); break;
                    case "ReadBaseCSV":
                        response.Value = m_Store.QueryCsv(trans, request.GetAttrValue<string>("QueryString"), request.Parameters());
                        break;
                    case "WriteCSV": WriteCsv(trans, request.GetAttrValue<string>("TableName"), request.Value); break;
                    case "ReadGroupCSV": ReadGroupCsv(trans, request, response); break;
                    case "SaveGroupCSV":
                        foreach (var list in request.Elements("list"))
                            WriteCsv(trans, list.GetAttrValue<string>("table"), list.Value);
                        break;
                    case "UpdateColumn": UpdateColumn(trans, request); break;
                    case "CreateID":
                        response.SetElemValue("Value", m_Store.CreateID(trans, request.GetAttrValue<string>("Name"), Math.Max(1, request.GetAttrValue<int>("Count"))));
                        break;
                    case "QuerySet": QuerySet(trans, request, response); break;
                    case "SendMail": SendMail(request); break;
                    case "NotifyOfWorkOrderProgress": Notify(request, userId); break;
                    case "HasPermission":
                        response.SetElemValue("Value", Permissions(trans, userId).Contains(request.GetAttrValue<string>("Permission")));
                        break;
                    case "GetUserPermissions":
                        foreach (var name in Permissions(trans, request.GetAttrValue<int>("UserID")).Where(n => Enum.IsDefined(typeof(Permission), n)))
                            response.Add(new XElement("Permission", new XAttribute("Name", name), new XAttribute("Allowed", true)));
                        break;
                    case "UpdateUserPermissions": UpdateUserPermissions(trans, request); break;
                    case "GetAllUsersWithPermission":
                        foreach (var permission in m_Store.ReadList<ePermission>(trans, "SELECT * FROM [ePermission] WHERE [PermissionName] = {0}", request.GetAttrValue<string>("Permission")))
                            response.Add(new XElement("Value", permission.UserID));
                        break;
                    case "CanReadTable":
                    case "CanWriteTable": CanUseTable(trans, request, response, userId, code == "CanReadTable" ? "AllowRead" : "AllowWrite"); break;
                    case "GetUserAccountData": GetUserAccountData(trans, request, response); break;
                    case "ResetUserAccountLockout":
                        Db.Execute(trans, "UPDATE [eUserCredential] SET [Attempts] = 0, [LockoutExpiry] = NULL WHERE [UserID] = {0}", request.GetAttrValue<int>("UserID"));
                        break;
                    case "LockResource":
                    case "LockMultipleResources":
                    case "CouldLockResource": Lock(trans, request, response, userId, code != "CouldLockResource"); break;
                    case "ReleaseResourceLock": ReleaseLocks(trans, request, userId); break;
                    case "UploadFileToStorage": File.WriteAllBytes(StoragePath(request, true), Convert.FromBase64String(request.Value)); break;
                    case "DownloadFileFromStorage": response.Value = Convert.ToBase64String(File.ReadAllBytes(StoragePath(request, false))); break;
                    case "ResolveRevisions": ResolveRevisions(trans, request, userId); break;
                    case "DuplicateTransaction": response.SetElemValue("Value", DuplicateTransaction(trans, request, userId)); break;
                    case "TransactionDeleteItem": TransactionDeleteItem(trans, request, userId); break;
                    case "TransactionAddItem": TransactionAddItem(trans, request, userId); break;
                    case "TransactionAddFavItem": TransactionAddFavItem(trans, request, userId); break;
                    case "BulkUpdateOrInsert": response.SetElemValue("Value", BulkUpdateOrInsert(trans, request)); break;
                    default:
                        throw new NotSupportedException($"The stand-in server does not serve `{code}'.");
                }
                // A read-only request keeps nothing, whatever its SQL did.
                if (readOnly)
                    trans.Rollback();
                else
                    trans.Commit();
            }
            return response;
        }

        #region Session

        void Login(DbTransaction trans, XElement request, XElement response, string clientDescriptor, string address)
        {
            var now = DateTime.UtcNow;
            var user = m_Store.ReadList<eUser>(trans, "SELECT * FROM [eUser] WHERE [Email] = {0}", request.GetAttrValue<string>("Email")).FirstOrDefault();
            if (user == null || !CheckPassword(trans, user.UserID, request.GetAttrValue<string>("Password")))
                throw new Exception("Invalid email or password.");

            var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
            var expiry = now + SessionLifetime;
            Db.Execute(trans, "INSERT INTO [eUserSession] ([UserID], [SessionToken], [SessionExpiry]) VALUES ({0}, {1}, {2})", user.UserID, token, expiry);
            Db.Execute(trans, "INSERT INTO [eUserLogin] ([UserLoginUID], [UserID], [Time], [ClientDescriptor], [IPAddress], [SessionExpiry]) VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
                Guid.NewGuid().ToString(), user.UserID, now, clientDescriptor ?? request.GetAttrValue<string>("ClientDescriptor"), address ?? "", expiry);
            Db.Execute(trans, "UPDATE [eUserCredential] SET [Attempts] = 0, [LastLoggedIn] = {1} WHERE [UserID] = {0}", user.UserID, now);

            response.SetAttrValue("Token", token);
            response.SetAttrValue("UserID", user.UserID);
            response.SetAttrValue("UserName", user.UserName);
            response.SetAttrValue("Timezone", user.Timezone);
        }

        /// <summary>
        /// The password is checked against eUserCredential, then against an unexpired temporary
        /// password; a locked-out account is refused.
        /// </summary>
        bool CheckPassword(DbTransaction trans, int userId, string password)
        {
            var now = DateTime.UtcNow;
            var credential = m_Store.ReadList<eUserCredential>(trans, "SELECT * FROM [eUserCredential] WHERE [UserID] = {0}", userId).FirstOrDefault();
            if (credential == null)
                return false;
            if (credential.LockoutExpiry > now)
                throw new Exception("The account is locked until " + credential.LockoutExpiry.Value.ToString("u") + ".");
            if (Hash.Verify(credential.Password, password ?? "", credential.Salt ?? ""))
                return true;
            var temporary = m_Store.ReadList<eTemporaryPassword>(trans, "SELECT * FROM [eTemporaryPassword] WHERE [UserID] = {0} AND [ExpiryTime] > {1}", userId, now).FirstOrDefault();
            if (temporary != null && Hash.Verify(temporary.PasswordHash, password ?? "", temporary.PasswordSalt ?? ""))
                return true;
            return false;
        }

        void SetPassword(DbTransaction trans, int userId, string password)
        {
            var salt = Convert.ToBase64String(RandomNumberGenerator.GetBytes(12));
            Db.Execute(trans, "UPDATE [eUserCredential] SET [Password] = {1}, [Salt] = {2}, [VerificationCode] = NULL WHERE [UserID] = {0}",
                userId, Hash.Value(password, salt), salt);
            Db.Execute(trans, "DELETE FROM [eTemporaryPassword] WHERE [UserID] = {0}", userId);
        }

        void ChangePassword(DbTransaction trans, XElement request, int userId)
        {
            if (!CheckPassword(trans, userId, request.GetAttrValue<string>("CurrentPassword")))
                throw new Exception("The current password is wrong.");
            SetPassword(trans, userId, request.GetAttrValue<string>("NewPassword"));
        }

        void CreateTemporaryPassword(DbTransaction trans, XElement request)
        {
            var email = request.GetAttrValue<string>("Email");
            var user = m_Store.ReadList<eUser>(trans, "SELECT * FROM [eUser] WHERE [Email] = {0}", email).FirstOrDefault()
                ?? throw new Exception("No user has this email.");
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";
            var password = new string(Enumerable.Range(0, 10).Select(i => chars[RandomNumberGenerator.GetInt32(chars.Length)]).ToArray());
            var salt = Convert.ToBase64String(RandomNumberGenerator.GetBytes(12));
            var now = DateTime.UtcNow;
            Db.Execute(trans, "DELETE FROM [eTemporaryPassword] WHERE [UserID] = {0}", user.UserID);
            Db.Execute(trans, "INSERT INTO [eTemporaryPassword] ([UserID], [PasswordHash], [PasswordSalt], [IssueTime], [ExpiryTime], [Attempts]) VALUES ({0}, {1}, {2}, {3}, {4}, 0)",
                user.UserID, Hash.Value(password, salt), salt, now, now.AddDays(1));
            m_Mailer.Send("noreply@evlalin.local", user.Email, "", "", "Temporary password",
                $"Your temporary password is {password}\nIt expires at {now.AddDays(1):u}. Change it after you log in.", false);
        }

        void ResetCredentials(DbTransaction trans, XElement request)
        {
            var user = m_Store.ReadList<eUser>(trans, "SELECT * FROM [eUser] WHERE [Email] = {0}", request.GetAttrValue<string>("Email")).FirstOrDefault();
            var credential = user == null ? null : m_Store.ReadList<eUserCredential>(trans, "SELECT * FROM [eUserCredential] WHERE [UserID] = {0}", user.UserID).FirstOrDefault();
            if (credential == null || string.IsNullOrEmpty(credential.VerificationCode) || credential.VerificationCode != request.GetAttrValue<string>("VerificationCode")
                || !(credential.VerificationExpiry > DateTime.UtcNow))
                throw new Exception("The verification code is wrong or has expired.");
            SetPassword(trans, user.UserID, request.GetAttrValue<string>("Password"));
        }

        #endregion

        #region Data

        void Read(DbTransaction trans, XElement request, XElement response)
        {
            var table = request.GetAttrValue<string>("Table");
            var type = Store.EntityType(table);
            var options = new StringBuilder();
            var filter = request.GetAttrValue<string>("Filter");
            var groupBy = request.GetAttrValue<string>("GroupBy");
            var sort = request.GetAttrValue<string>("Sort");
            if (!string.IsNullOrEmpty(filter))
                options.Append(" WHERE " + filter);
            if (!string.IsNullOrEmpty(groupBy))
                options.Append(" GROUP BY " + groupBy);
            if (!string.IsNullOrEmpty(sort))
                options.Append(" ORDER BY " + sort);
            var sql = Store.Select(table, request.GetAttrValue<string>("Columns"), options.ToString(),
                request.GetAttrValue<int>("Limit"), request.GetAttrValue<int>("Offset"));
            foreach (var row in m_Store.ReadObjects(trans, type, sql, request.Parameters()))
                response.Add(row.FromObject());
        }

        void WriteCsv(DbTransaction trans, string table, string csv)
        {
            var type = Store.EntityType(table);
            Store.Generic(nameof(Store.WriteCsv), type).Invoke(m_Store, new object[] { trans, new MemoryStream(Encoding.UTF8.GetBytes(csv)) });
        }

        void ReadGroupCsv(DbTransaction trans, XElement request, XElement response)
        {
            foreach (var query in request.Elements("Query"))
            {
                var table = query.GetAttrValue<string>("Table");
                var type = Store.EntityType(table);
                var csv = (string)Store.Generic(nameof(Store.ReadCsv), type).Invoke(m_Store,
                    new object[] { trans, Store.Select(table, "*", query.GetAttrValue<string>("Filter")), query.Parameters() });
                var list = new XElement("list", csv);
                list.SetAttrValue("key", query.GetAttrValue<string>("ResponseKey"));
                list.SetAttrValue("type", type.FullName);
                response.Add(list);
            }
        }

        void UpdateColumn(DbTransaction trans, XElement request)
        {
            var table = Store.EntityType(request.GetAttrValue<string>("TableName")).Name;
            var sql = string.Format("UPDATE [{0}] SET [{1}] = {{0}} WHERE [{2}] = {{1}}", table,
                request.GetAttrValue<string>("ColumnName").Replace("]", "]]"), request.GetAttrValue<string>("PrimaryKey").Replace("]", "]]"));
            Db.Execute(trans, sql, request.GetAttrValue<string>("Value"), request.GetAttrValue<string>("KeyValue"));
        }

        void QuerySet(DbTransaction trans, XElement request, XElement response)
        {
            var dataSet = new DataSet();
            var n = 0;
            foreach (var query in request.Elements("Query"))
            {
                var table = m_Store.QueryTable(trans, query.GetAttrValue<string>("QueryText"), query.Parameters());
                // An unnamed query is answered as the table its FROM names (the callers read
                // Tables["eStore"]), else as Table, Table1, ...
                var from = System.Text.RegularExpressions.Regex.Match(query.GetAttrValue<string>("QueryText"), @"\bFROM\s+\[?(\w+)\]?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                table.TableName = query.Attribute("Table")?.Value ?? (from.Success && !dataSet.Tables.Contains(from.Groups[1].Value) ? from.Groups[1].Value : "Table" + (n == 0 ? "" : n.ToString()));
                dataSet.Tables.Add(table);
                n++;
            }
            response.Add(dataSet.ToXml());
        }

        #endregion

        #region Transactions

        /// <summary>
        /// 001's server-side ResolveRevisions (DbAccess) on the store.
        /// </summary>
        void ResolveRevisions(DbTransaction trans, XElement request, int userId)
        {
            new StoreAccess(m_Store, trans, userId).ResolveRevisions(request.GetAttrValue<int>("TxID")).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 001's server-side TransactionDeleteItem (DbAccess) on the store.
        /// </summary>
        void TransactionDeleteItem(DbTransaction trans, XElement request, int userId)
        {
            new StoreAccess(m_Store, trans, userId).TransactionDeleteItem(request.GetAttrValue<int>("TxID"), request.GetAttrValue<int>("LineNumber")).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 001's server-side TransactionAddItem (DbAccess) as StoreAccess serves it on the store.
        /// </summary>
        void TransactionAddItem(DbTransaction trans, XElement request, int userId)
        {
            new StoreAccess(m_Store, trans, userId).TransactionAddItem(request.GetAttrValue<int>("TxID"), request.GetAttrValue<int>("UserID"),
                request.GetAttrValue<int>("SectionID"), request.GetAttrValue<string>("Items")).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 001's server-side TransactionAddFavItem (DbAccess) on the store.
        /// </summary>
        void TransactionAddFavItem(DbTransaction trans, XElement request, int userId)
        {
            new StoreAccess(m_Store, trans, userId).TransactionAddFavItem(request.GetAttrValue<int>("TxID"), request.GetAttrValue<int>("SectionID"),
                request.ToObjects<FavoriteItem>().ToList()).GetAwaiter().GetResult();
        }

        /// <summary>
        /// A new transaction in progress, made with Transaction.Clone of the one given: the same
        /// customer, sections, bundles, lines, taxes, SaaS and revisions under a new TxID (the SaaS
        /// row under a new TxSaasID too). Returns its TxID.
        /// </summary>
        int DuplicateTransaction(DbTransaction trans, XElement request, int userId)
        {
            var access = new StoreAccess(m_Store, trans, userId);
            var original = new Transaction(access);
            original.Open(request.GetAttrValue<int>("TxID")).GetAwaiter().GetResult();
            var copy = original.Clone();
            var txId = access.CreateID("TxID", int.MaxValue, 1).GetAwaiter().GetResult();
            foreach (var list in new System.Collections.IEnumerable[] { copy._Tx, copy._TxSaas, copy.Revisions, copy.Details, copy.DetailTaxes, copy.DetailEcoFees,
                copy.DetailEcoFeeTaxes, copy.TxTaxes, copy.Sections, copy.Bundles })
            {
                foreach (var row in list ?? new object[0])
                    row.GetType().GetProperty("TxID").SetValue(row, txId);
            }
            if (copy.TxSaas != null)
                copy.TxSaas.TxSaasID = access.CreateID("TxSaasID", int.MaxValue, 1).GetAwaiter().GetResult();
            copy.Tx.Status = TransactionStatus.InProgress.ToString();
            copy.Save().GetAwaiter().GetResult();
            return txId;
        }

        #endregion

        #region Bulk

        /// <summary>
        /// Each row is looked up by the discovery criteria, whose <c>{Column}</c> placeholders take
        /// the row's values (without criteria, by its primary key). A row found gets the columns of
        /// Overwrite updated; a row not found is inserted, with a new ID in CreateColumnId when it
        /// has none. Mode says which of the two may happen; under STRICT a row that may not is an
        /// error. Returns the number of rows updated or inserted.
        /// </summary>
        int BulkUpdateOrInsert(DbTransaction trans, XElement request)
        {
            var type = Store.EntityType(request.GetAttrValue<string>("Table"));
            var pis = type.GetProperties().Where(pi => pi.CanWrite).ToArray();
            var criteria = request.GetAttrValue<string>("DiscoveryCriteria");
            if (string.IsNullOrEmpty(criteria))
                criteria = string.Join(" AND ", DbCommandHelper.KeyColumns(pis).Select(k => "[" + k + "] = {" + k + "}"));
            var mode = request.GetAttrValue<BulkUpdateMode>("Mode");
            var overwrite = (request.GetAttrValue<string>("Overwrite") ?? "").Split(',').Select(type.GetProperty).Where(pis.Contains).ToArray();
            var createColumn = type.GetProperty(request.GetAttrValue<string>("CreateColumnId") ?? "");
            var changed = 0;
            foreach (var row in request.ToObjects(type))
            {
                var values = overwrite.Select(pi => DbCommandHelper.ToDBValue(pi, row)).ToList();
                var where = System.Text.RegularExpressions.Regex.Replace(criteria, @"\{(\w+)\}", m =>
                {
                    values.Add(DbCommandHelper.ToDBValue(type.GetProperty(m.Groups[1].Value), row));
                    return "{" + (values.Count - 1) + "}";
                });
                var found = Convert.ToInt32(Db.ExecuteScalar<object>(trans, "SELECT COUNT(*) FROM [" + type.Name + "] WHERE " + where, values.ToArray())) > 0;
                if (found && (mode & BulkUpdateMode.UPDATE) != 0)
                {
                    if (overwrite.Length > 0)
                        Db.Execute(trans, "UPDATE [" + type.Name + "] SET " + string.Join(", ", overwrite.Select((pi, i) => "[" + pi.Name + "] = {" + i + "}"))
                            + " WHERE " + where, values.ToArray());
                    changed++;
                }
                else if (!found && (mode & BulkUpdateMode.INSERT) != 0)
                {
                    if (createColumn != null && Equals(createColumn.GetValue(row), 0))
                        createColumn.SetValue(row, m_Store.CreateID(trans, createColumn.Name, 1));
                    Db.Execute(trans, DbCommandHelper.InsertCommand(type.Name, pis), DbCommandHelper.GetValues(row, pis));
                    changed++;
                }
                else if ((mode & BulkUpdateMode.STRICT) != 0)
                {
                    throw new InvalidOperationException($"{type.Name}: a row {(found ? "exists" : "does not exist")} where {criteria} and the mode is {mode}.");
                }
            }
            return changed;
        }

        #endregion

        #region Mail, notifications, storage

        void SendMail(XElement request)
        {
            var attachments = request.Elements("Attachment").Select(a => new MailAttachment(a.GetAttrValue<string>("Name"),
                a.GetAttrValue<string>("MimeType"), Convert.FromBase64String((string)a.Element("Data") ?? ""))).ToArray();
            m_Mailer.Send(request.GetAttrValue<string>("From"), request.GetAttrValue<string>("To"), request.GetAttrValue<string>("CC"),
                request.GetAttrValue<string>("Bcc"), request.GetAttrValue<string>("Subject"), (string)request.Element("Body") ?? "",
                request.GetAttrValue<bool>("IsBodyHtml"), attachments);
        }

        /// <summary>
        /// The mail service's <c>email/send</c>: the request that EmailClient sends, read as SendMail reads
        /// it, refused when the secret differs from the one the server was given.
        /// </summary>
        public void SendEmail(XElement request, string secret)
        {
            if (secret != null && request.GetAttrValue<string>("Secret") != secret)
                throw new UnauthorizedAccessException("Bad mail service secret.");
            SendMail(request);
        }

        void Notify(XElement request, int userId)
        {
            var line = $"{DateTime.UtcNow:u} work order {request.GetAttrValue<int>("WorkOrderID")}: {request.GetAttrValue<string>("Progression")} (user {userId})";
            lock (Notifications)
                Notifications.Add(line);
            Console.WriteLine("[progress] " + line);
        }

        string StoragePath(XElement request, bool forWriting)
        {
            var path = Path.GetFullPath(Path.Combine(m_StorageDir, request.GetAttrValue<string>("Path").TrimStart('/')));
            if (!path.StartsWith(m_StorageDir + Path.DirectorySeparatorChar))
                throw new ArgumentException("The storage path leaves the storage folder.");
            if (forWriting)
                Directory.CreateDirectory(Path.GetDirectoryName(path));
            else if (!File.Exists(path))
                throw new FileNotFoundException("No file is stored under " + request.GetAttrValue<string>("Path") + ".");
            return path;
        }

        #endregion

        #region Permissions and accounts

        HashSet<string> Permissions(DbTransaction trans, int userId)
        {
            return new HashSet<string>(m_Store.ReadList<ePermission>(trans, "SELECT * FROM [ePermission] WHERE [UserID] = {0}", userId).Select(p => p.PermissionName));
        }

        void UpdateUserPermissions(DbTransaction trans, XElement request)
        {
            var userId = request.GetAttrValue<int>("UserID");
            foreach (var permission in request.Elements("Permission"))
            {
                var name = permission.GetAttrValue<string>("Name");
                Db.Execute(trans, "DELETE FROM [ePermission] WHERE [UserID] = {0} AND [PermissionName] = {1}", userId, name);
                if (permission.GetAttrValue<bool>("Allowed"))
                    Db.Execute(trans, "INSERT INTO [ePermission] ([PermissionName], [UserID]) VALUES ({0}, {1})", name, userId);
            }
        }

        void CanUseTable(DbTransaction trans, XElement request, XElement response, int userId, string column)
        {
            var count = Convert.ToInt32(Db.ExecuteScalar<object>(trans, "SELECT COUNT(*) FROM [eTablePermission] t JOIN [ePermission] p ON p.[PermissionName] = t.[PermissionName] WHERE p.[UserID] = {0} AND t.[TableName] = {1} AND t.[" + column + "] <> 0",
                userId, request.GetAttrValue<string>("Table")));
            response.SetElemValue("Value", count > 0);
        }

        void GetUserAccountData(DbTransaction trans, XElement request, XElement response)
        {
            var credential = m_Store.ReadList<eUserCredential>(trans, "SELECT * FROM [eUserCredential] WHERE [UserID] = {0}", request.GetAttrValue<int>("UserID")).FirstOrDefault()
                ?? throw new Exception("The user has no credentials.");
            response.Add(new UserAccountData { LastLoggedIn = credential.LastLoggedIn, LockoutExpiry = credential.LockoutExpiry, LoginAttempts = credential.Attempts }.FromObject());
        }

        #endregion

        #region Locks

        /// <summary>
        /// Every resource must be free or already the user's; the first held by another user names
        /// the holder. With take, all are then taken (or renewed) for the user.
        /// </summary>
        void Lock(DbTransaction trans, XElement request, XElement response, int userId, bool take)
        {
            var now = DateTime.UtcNow;
            var descriptors = request.Elements("Resource").Select(r => r.GetAttrValue<string>("Descriptor")).ToArray();
            foreach (var descriptor in descriptors)
            {
                var held = m_Store.ReadList<eMutex>(trans, "SELECT * FROM [eMutex] WHERE [ResourceDescriptor] = {0}", descriptor).FirstOrDefault();
                if (held != null && held.UserID != userId && held.ExpiryTime > now)
                {
                    response.SetAttrValue("Successful", false);
                    response.SetAttrValue("LockingUserId", held.UserID);
                    response.SetAttrValue("CreatedTime", held.CreatedTime);
                    response.SetAttrValue("ExpiryTime", held.ExpiryTime);
                    return;
                }
            }
            if (take)
            {
                foreach (var descriptor in descriptors)
                {
                    Db.Execute(trans, "DELETE FROM [eMutex] WHERE [ResourceDescriptor] = {0}", descriptor);
                    Db.Execute(trans, "INSERT INTO [eMutex] ([ResourceDescriptor], [UserID], [LockType], [CreatedTime], [ExpiryTime]) VALUES ({0}, {1}, {2}, {3}, {4})",
                        descriptor, userId, "Exclusive", now, now + LockLifetime);
                }
            }
            response.SetAttrValue("Successful", true);
            response.SetAttrValue("LockingUserId", -1);
            response.SetAttrValue("CreatedTime", now);
            response.SetAttrValue("ExpiryTime", now + LockLifetime);
        }

        void ReleaseLocks(DbTransaction trans, XElement request, int userId)
        {
            var owner = request.Attribute("UserID") != null ? request.GetAttrValue<int>("UserID") : userId;
            foreach (var resource in request.Elements("Resource"))
                Db.Execute(trans, "DELETE FROM [eMutex] WHERE [ResourceDescriptor] = {0} AND [UserID] = {1}", resource.GetAttrValue<string>("Descriptor"), owner);
        }

        #endregion
    }
}
