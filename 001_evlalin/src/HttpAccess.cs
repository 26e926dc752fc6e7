/*
 * Turns each Access call into one XML request element, fills its attributes or child elements, and
 * posts it through PostAsync. PostAsync compresses the body, adds the session and client headers,
 * sends it, decompresses the reply and lets CheckError turn a reported error into an exception.
 * The instance keeps one lazily made HttpClient for all calls. The session token is null until
 * Login sets it, and every later request carries it in a header. The transaction calls post their
 * change and then reload the transaction through OpenTransaction, so each of them costs two round
 * trips.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace evlalin
{
    /// <summary>
    /// Access that sends each call to the web service as one XML request
    /// (<c>&lt;Request Code="…"/&gt;</c>) posted to <c>{Host}/api/access</c>, and reads back one
    /// <c>&lt;Response/&gt;</c>. Bodies go through <see cref="CompressionScheme"/>; the session
    /// token and the client descriptor travel as headers.
    /// </summary>
    public abstract class HttpAccess : Access
    {
        public const string AccessPath = "/api/access";
        public const string SessionTokenHeader = "X-Session-Token";
        public const string ClientDescriptorHeader = "X-Client-Descriptor";

        private HttpClient m_Client;

        public HttpAccess(string host)
        {
            Host = host?.TrimEnd('/') ?? throw new ArgumentNullException(nameof(host));
        }

        /// <summary>
        /// The service's base URL, scheme and host with no path.
        /// </summary>
        public string Host { get; }

        /// <summary>
        /// The session token that Login sets; null until then.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// The same scheme compresses the request and decompresses the reply, so one setting
        /// governs both directions. A subclass can replace it before the first call.
        /// </summary>
        public ICompressionScheme CompressionScheme { get; protected set; } = new IdentityCompressionScheme();

        /// <summary>
        /// Sent on every request as a header, and again as an attribute of the Login request.
        /// </summary>
        public string ClientDescriptor { get; protected set; } = "evlalin";

        /// <summary>
        /// Called once, right after the HttpClient is made (on the first request), so a subclass
        /// can adjust its default headers.
        /// </summary>
        protected virtual void ClientAncillaryInitiation(HttpClient client)
        {
        }

        /// <summary>
        /// A single point for building requests, so every call code here starts from the same root
        /// element.
        /// </summary>
        protected XElement CreateRequest(string code)
        {
            return HttpExtensions.CreateRequest(code);
        }

        /// <summary>
        /// Posts one request and returns the response element. <paramref name="readOnly"/> marks a
        /// request that only reads; the service runs it without keeping any change. A bad or
        /// expired token (401) throws BadSessionTokenException, an error the service reports throws
        /// as CheckError rebuilds it, and a failed transport throws HttpAccessException.
        /// </summary>
        protected async Task<XElement> PostAsync(XElement request, bool readOnly)
        {
            // The attribute is added only for read-only requests. Requests that change data carry
            // no ReadOnly attribute at all.
            if (readOnly)
            {
                request.SetAttrValue("ReadOnly", true);
            }
            // The client is made on the first request, not in the constructor. The hook runs
            // before the field is assigned, so the client is stored only once its headers have
            // been adjusted.
            if (m_Client == null)
            {
                var client = HttpExtensions.Create();
                ClientAncillaryInitiation(client);
                m_Client = client;
            }

            // The whole request is written to memory first. The stream is then rewound, because
            // StreamContent sends from the current position, and without the rewind the body would
            // go out empty.
            var body = new MemoryStream();
            CompressionScheme.CompressXml(request, body);
            body.Position = 0;

            XElement response;
            // Disposing the message also disposes its StreamContent and the memory stream behind
            // it.
            using (var message = new HttpRequestMessage(HttpMethod.Post, Host + AccessPath) { Content = new StreamContent(body) })
            {
                // Token is null before Login, so the Login, CreateTemporaryPassword and
                // ResetCredentials requests go out without a real token.
                message.Headers.Set(SessionTokenHeader, Token);
                message.Headers.SetBase64(ClientDescriptorHeader, ClientDescriptor);
                try
                {
                    // The reply is disposed once it has been read into memory or has caused one of
                    // the throws below.
                    using (var reply = await m_Client.SendAsync(message))
                    {
                        // A 401 is checked before the general success test, so it surfaces as
                        // BadSessionTokenException rather than as HttpAccessException.
                        if (reply.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            throw new BadSessionTokenException();
                        }
                        if (!reply.IsSuccessStatusCode)
                        {
                            // The message names the status and the request's code. For example, a
                            // failed Read gives "The service answered 500 (InternalServerError) to
                            // `Read'."
                            throw new HttpAccessException($"The service answered {(int)reply.StatusCode} ({reply.StatusCode}) to `{request.GetAttrValue<string>("Code")}'.");
                        }
                        // Read into memory first: GZip.UnzipXml rewinds the stream it is given.
                        var ms = new MemoryStream(await reply.Content.ReadAsByteArrayAsync());
                        response = CompressionScheme.DecompressToXml(ms);
                    }
                }
                catch (HttpRequestException ex)
                {
                    // Transport failures such as DNS or connection errors are rethrown as
                    // HttpAccessException, with the original kept as the inner exception.
                    throw new HttpAccessException(ex.Message, ex);
                }
                catch (System.Xml.XmlException ex)
                {
                    // Malformed XML in a reply is reported the same way as a transport failure.
                    throw new HttpAccessException("The service's reply could not be read.", ex);
                }
            }

            // Runs after the message and reply are disposed. An error reported inside a successful
            // reply is therefore thrown only once the connection resources are released.
            response.CheckError();
            return response;
        }

        public override void Dispose()
        {
            // The client is null if no request was ever posted.
            m_Client?.Dispose();
            base.Dispose();
        }

        #region Session

        public override async Task<XElement> Login(string email, string password)
        {
            var request = CreateRequest("Login");
            request.SetAttrValue("Email", email);
            request.SetAttrValue("Password", password);
            request.SetAttrValue("ClientDescriptor", ClientDescriptor);

            // Login is not read-only. The reply's Token attribute becomes the header value for
            // every later request, and UserID sets UserId.
            var response = await PostAsync(request, false);
            Token = response.GetAttrValue<string>("Token");
            UserId = response.GetAttrValue<int>("UserID");
            return response;
        }

        public async Task ChangePassword(string currentPassword, string newPassword)
        {
            var request = CreateRequest("ChangePassword");
            request.SetAttrValue("CurrentPassword", currentPassword);
            request.SetAttrValue("NewPassword", newPassword);
            await PostAsync(request, false);
        }

        /// <summary>
        /// Asks the service to mail a temporary password to the user with this email; needs no
        /// session.
        /// </summary>
        public async Task CreateTemporaryPassword(string email)
        {
            var request = CreateRequest("CreateTemporaryPassword");
            request.SetAttrValue("Email", email);
            await PostAsync(request, false);
        }

        public override async Task ResetCredentials(string email, string verificationCode, string password)
        {
            var request = CreateRequest("ResetCredentials");
            request.SetAttrValue("Email", email);
            request.SetAttrValue("VerificationCode", verificationCode);
            request.SetAttrValue("Password", password);
            await PostAsync(request, false);
        }

        public override async Task<bool> TokenIsValid()
        {
            // Read-only, so asking about the token changes nothing on the service. The answer is
            // in a Value child element.
            return (await PostAsync(CreateRequest("TokenIsValid"), true)).GetElementValue<bool>("Value");
        }

        public override async Task<DateTime> GetServerTimeAsync()
        {
            var value = (await PostAsync(CreateRequest("GetServerTime"), true)).GetElementValue<DateTime>("Value");
            // The value is only labelled as UTC and is not converted.
            return DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        #endregion

        #region Storage

        public async Task UploadFileToStorage(string path, Stream content)
        {
            // The caller's stream is copied in full to memory and left open, since the caller
            // still owns it. The bytes travel as base64 text, which grows by 4/3, so 3 bytes
            // become 4 characters.
            var ms = new MemoryStream();
            await content.CopyToAsync(ms);
            var request = CreateRequest("UploadFileToStorage");
            request.SetAttrValue("Path", path);
            request.Value = Convert.ToBase64String(ms.ToArray());
            await PostAsync(request, false);
        }

        public async Task<Stream> DownloadFileFromStorage(string path)
        {
            var request = CreateRequest("DownloadFileFromStorage");
            request.SetAttrValue("Path", path);
            var response = await PostAsync(request, true);
            // The new MemoryStream starts at position 0, so the caller can read it right away.
            return new MemoryStream(Convert.FromBase64String(response.Value));
        }

        #endregion

        #region Data

        /// <summary>
        /// Rows come back as elements named after the table, one attribute per non-empty column.
        /// </summary>
        public override async Task<DbList<T>> Read<T>(string columns, string filter, string groupBy, string sort, int offset, int limit, params object[] parameters)
        {
            var request = CreateRequest("Read");
            // The table name is the type name of T, so Read<eUser> asks for table "eUser".
            request.SetAttrValue("Table", typeof(T).Name);
            request.SetAttrValue("Columns", columns);
            request.SetAttrValue("Filter", filter);
            request.SetAttrValue("GroupBy", groupBy);
            request.SetAttrValue("Sort", sort);
            request.SetAttrValue("Offset", offset);
            request.SetAttrValue("Limit", limit);
            // The filter's {0}, {1} placeholders are carried as parameters beside the text and are
            // not put into it.
            request.Parameters(parameters);
            return DbList<T>.FromXml(await PostAsync(request, true));
        }

        public override async Task UpdateColumn(string tableName, string columnName, string value, string primaryKey, string keyValue)
        {
            var request = CreateRequest("UpdateColumn");
            request.SetAttrValue("TableName", tableName);
            request.SetAttrValue("ColumnName", columnName);
            request.SetAttrValue("Value", value);
            request.SetAttrValue("PrimaryKey", primaryKey);
            request.SetAttrValue("KeyValue", keyValue);
            await PostAsync(request, false);
        }

        public override async Task<int> CreateID(string name, int max = int.MaxValue, int count = 1)
        {
            var request = CreateRequest("CreateID");
            request.SetAttrValue("Name", name);
            request.SetAttrValue("Max", max);
            request.SetAttrValue("Count", count);
            // The Value element holds the first id created. With count > 1 the service allots a
            // block starting there.
            return (await PostAsync(request, false)).GetElementValue<int>("Value");
        }

        /// <summary>
        /// Each query goes as <c>&lt;Query Table QueryText&gt;&lt;p/&gt;&lt;/Query&gt;</c>; the reply
        /// carries the DataSet as XmlSerializer writes it.
        /// </summary>
        public override async Task<DataSet> QuerySet(SetQuery setQuery)
        {
            var request = CreateRequest("QuerySet");
            foreach (var element in setQuery.GetQueryElements())
            {
                var query = new XElement("Query");
                query.SetAttrValue("Table", element.TableName);
                query.SetAttrValue("QueryText", element.QueryText);
                query.Parameters(element.Parameters);
                request.Add(query);
            }
            // The DataSet is the first child of the reply. A reply with no child passes null to
            // FromXml.
            return DbDataSetExtensions.FromXml((await PostAsync(request, true)).Elements().FirstOrDefault());
        }

        public override async Task<int> BulkUpdateOrInsert<T>(string discoveryCriteria, IEnumerable<T> values, string createColumnId,
            Predicate<string> overwritePredicate, BulkUpdateMode mode = BulkUpdateMode.INSERT_OR_UPDATE)
        {
            var request = CreateRequest("BulkUpdateOrInsert");
            request.SetAttrValue("Table", typeof(T).Name);
            request.SetAttrValue("DiscoveryCriteria", discoveryCriteria);
            request.SetAttrValue("CreateColumnId", createColumnId);
            request.SetAttrValue("Mode", mode);
            // The predicate cannot travel, so the columns it lets be overwritten are sent instead.
            request.SetAttrValue("Overwrite", string.Join(",", typeof(T).GetProperties()
                .Select(pi => pi.Name).Where(name => overwritePredicate == null || overwritePredicate(name))));
            foreach (var value in values)
            {
                // Each row becomes a child element built from its properties.
                request.Add(value.FromObject());
            }
            return (await PostAsync(request, false)).GetElementValue<int>("Value");
        }

        #endregion

        #region Transactions

        public override async Task<Transaction> TransactionDeleteItem(int txId, int lineNumber)
        {
            var request = CreateRequest("TransactionDeleteItem");
            request.SetAttrValue("TxID", txId);
            request.SetAttrValue("LineNumber", lineNumber);
            await PostAsync(request, false);
            // The reload reads the transaction with its changed lines, so the caller always gets
            // the state after the change.
            return await OpenTransaction(txId);
        }

        public override async Task<Transaction> TransactionAddItem(int txID, int userid, int sectionid, string items)
        {
            var request = CreateRequest("TransactionAddItem");
            request.SetAttrValue("TxID", txID);
            request.SetAttrValue("UserID", userid);
            request.SetAttrValue("SectionID", sectionid);
            request.SetAttrValue("Items", items);
            await PostAsync(request, false);
            return await OpenTransaction(txID);
        }

        public override async Task<Transaction> TransactionAddFavItem(int txID, int sectionid, List<FavoriteItem> itmes)
        {
            var request = CreateRequest("TransactionAddFavItem");
            request.SetAttrValue("TxID", txID);
            request.SetAttrValue("SectionID", sectionid);
            foreach (var item in itmes)
            {
                // Each favorite item becomes its own child element of the request.
                request.Add(item.FromObject());
            }
            await PostAsync(request, false);
            return await OpenTransaction(txID);
        }

        public override async Task<int> DuplicateTransaction(int transactionId)
        {
            var request = CreateRequest("DuplicateTransaction");
            request.SetAttrValue("TxID", transactionId);
            // The Value element holds the id of the new copy.
            return (await PostAsync(request, false)).GetElementValue<int>("Value");
        }

        public override async Task ResolveRevisions(int txId)
        {
            var request = CreateRequest("ResolveRevisions");
            request.SetAttrValue("TxID", txId);
            await PostAsync(request, false);
        }

        /// <summary>
        /// The service changes the transaction; the client then loads it as it stands.
        /// </summary>
        private async Task<Transaction> OpenTransaction(int txId)
        {
            // The transaction is bound to this access, so its reads use the same session token.
            var transaction = new Transaction(this);
            await transaction.Open(txId);
            return transaction;
        }

        #endregion

        #region Mail and notifications

        public override async Task SendMail(MailMessage mm, params MailAttachment[] attachments)
        {
            var request = CreateRequest("SendMail");
            request.SetAttrValue("From", mm.From?.ToString());
            // MailAddressCollection.ToString joins the addresses with commas, so several
            // recipients travel in one attribute. From may be null and is then passed as null.
            request.SetAttrValue("To", mm.To.ToString());
            request.SetAttrValue("CC", mm.CC.ToString());
            request.SetAttrValue("Bcc", mm.Bcc.ToString());
            request.SetAttrValue("Subject", mm.Subject);
            request.SetAttrValue("IsBodyHtml", mm.IsBodyHtml);
            // The body goes as element text and not as an attribute, which suits long or HTML
            // bodies.
            request.Add(new XElement("Body", mm.Body));
            foreach (var attachment in attachments)
            {
                var element = new XElement("Attachment");
                element.SetAttrValue("Name", attachment.Name);
                element.SetAttrValue("MimeType", attachment.MimeType);
                element.SetElemValue("Data", attachment.Data);
                request.Add(element);
            }
            await PostAsync(request, false);
        }

        public override async Task NotifyOfWorkOrderProgress(int workOrderId, IEnumerable<WorkOrderProgress> progression)
        {
            var request = CreateRequest("NotifyOfWorkOrderProgress");
            request.SetAttrValue("WorkOrderID", workOrderId);
            // Each progress value's ToString result is joined with commas, for example
            // "Started,Finished".
            request.SetAttrValue("Progression", string.Join(",", progression));
            await PostAsync(request, false);
        }

        #endregion

        #region Permissions and accounts

        public override async Task<bool> HasPermission(Permission permission)
        {
            var request = CreateRequest("HasPermission");
            request.SetAttrValue("Permission", permission);
            return (await PostAsync(request, true)).GetElementValue<bool>("Value");
        }

        public override async Task<Dictionary<Permission, bool>> GetUserPermissions(int userId)
        {
            var request = CreateRequest("GetUserPermissions");
            request.SetAttrValue("UserID", userId);
            var result = new Dictionary<Permission, bool>();
            foreach (var element in (await PostAsync(request, true)).Elements("Permission"))
            {
                // Enum.Parse is case-sensitive here and throws ArgumentException for a name that
                // Permission does not define.
                result[(Permission)Enum.Parse(typeof(Permission), element.GetAttrValue<string>("Name"))] = element.GetAttrValue<bool>("Allowed");
            }
            return result;
        }

        public override async Task UpdateUserPermissions(int userId, Dictionary<Permission, bool> permissions)
        {
            var request = CreateRequest("UpdateUserPermissions");
            request.SetAttrValue("UserID", userId);
            foreach (var pair in permissions)
            {
                var element = new XElement("Permission");
                // The permission goes by name, matching how GetUserPermissions parses the reply.
                element.SetAttrValue("Name", pair.Key);
                element.SetAttrValue("Allowed", pair.Value);
                request.Add(element);
            }
            await PostAsync(request, false);
        }

        public override async Task<int[]> GetAllUsersWithPermission(Permission permission)
        {
            var request = CreateRequest("GetAllUsersWithPermission");
            request.SetAttrValue("Permission", permission);
            // Each Value child is cast to int, and the ids are kept in reply order.
            return (await PostAsync(request, true)).Elements("Value").Select(v => (int)v).ToArray();
        }

        public override async Task<bool> CanReadTable(string table)
        {
            var request = CreateRequest("CanReadTable");
            request.SetAttrValue("Table", table);
            return (await PostAsync(request, true)).GetElementValue<bool>("Value");
        }

        public override async Task<bool> CanWriteTable(string table)
        {
            var request = CreateRequest("CanWriteTable");
            request.SetAttrValue("Table", table);
            return (await PostAsync(request, true)).GetElementValue<bool>("Value");
        }

        public override async Task<UserAccountData> GetUserAccountData(int userId)
        {
            var request = CreateRequest("GetUserAccountData");
            request.SetAttrValue("UserID", userId);
            return (await PostAsync(request, true)).ToObject<UserAccountData>();
        }

        public override async Task ResetUserAccountLockout(int userId)
        {
            var request = CreateRequest("ResetUserAccountLockout");
            request.SetAttrValue("UserID", userId);
            await PostAsync(request, false);
        }

        #endregion

        #region Resource locks

        public override async Task<LockResult> LockResource(string resourceDescriptor)
        {
            // A single descriptor uses the same path as several, wrapped in a one-element array.
            return await LockRequest("LockResource", new[] { resourceDescriptor });
        }

        public override async Task<LockResult> CouldLockResource(string resourceDescriptor)
        {
            return await LockRequest("CouldLockResource", new[] { resourceDescriptor });
        }

        public override async Task<LockResult> LockMultipleResources(IEnumerable<string> resourceDescriptors)
        {
            return await LockRequest("LockMultipleResources", resourceDescriptors);
        }

        public override async Task ReleaseResourceLock(string resourceDescriptor, int? userId = null)
        {
            var request = CreateRequest("ReleaseResourceLock");
            // The descriptor goes as a Resource child, the same shape that LockRequest and the
            // multi-release use.
            request.Add(new XElement("Resource", new XAttribute("Descriptor", resourceDescriptor)));
            request.SetAttrValue("UserID", userId);
            await PostAsync(request, false);
        }

        public override async Task ReleaseMultipleResourceLocks(IEnumerable<string> resourceDescriptors)
        {
            // Uses the same request code as the single release, with one Resource element per
            // descriptor and no UserID attribute.
            var request = CreateRequest("ReleaseResourceLock");
            foreach (var descriptor in resourceDescriptors)
            {
                request.Add(new XElement("Resource", new XAttribute("Descriptor", descriptor)));
            }
            await PostAsync(request, false);
        }

        /// <summary>
        /// The reply carries Successful, LockingUserId, CreatedTime and ExpiryTime.
        /// </summary>
        private async Task<LockResult> LockRequest(string code, IEnumerable<string> resourceDescriptors)
        {
            var request = CreateRequest(code);
            foreach (var descriptor in resourceDescriptors)
            {
                request.Add(new XElement("Resource", new XAttribute("Descriptor", descriptor)));
            }
            // Only CouldLockResource is read-only. It probes whether the lock could be taken,
            // while the other two codes take it.
            var response = await PostAsync(request, code == "CouldLockResource");
            var created = response.GetAttrValue<DateTime>("CreatedTime");
            var expiry = response.GetAttrValue<DateTime>("ExpiryTime");
            // LockingUserId is read only on failure, where it names the user who holds the lock.
            // Both results carry the lock's created and expiry times.
            return response.GetAttrValue<bool>("Successful")
                ? LockResult.Success(created, expiry)
                : LockResult.Failure(response.GetAttrValue<int>("LockingUserId"), created, expiry);
        }

        #endregion
    }
}
