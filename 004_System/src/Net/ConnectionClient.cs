/*
 * A client base class that turns typed data operations into XML Request elements, each with a Code
 * attribute, and batches them inside a Requests element. Subclasses supply the transport through
 * SendAsync. SendXmlAsync gzips the batch, sends it, unzips the reply and runs CheckError on it,
 * and Send returns the first Response. Writes and saves accept the local changes only after the
 * reply arrives. TrackTables names the tables whose writes, saves and update or delete commands
 * get a Track attribute. HttpExtensions offers the same gzip XML exchange over HttpClient.
 */
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Data;

namespace System.Net
{
    public abstract class ConnectionClient : IDisposable
    {
        /// <summary>
        /// Write, WriteWithoutConsume and Save match these names exactly and case-sensitively,
        /// against typeof(T).Name or TableName. The Execute builders lowercase them and compare
        /// them to command words.
        /// </summary>
        public List<string> TrackTables { get; set; } = new List<string>();

        /// <summary>
        /// SendXmlAsync passes an empty MemoryStream and unzips it as soon as the returned task
        /// completes, so the reply must be written by then.
        /// </summary>
        public abstract Task SendAsync(Stream request, Stream response);

        public abstract Task Connect();

        public abstract void Disconnect();

        /// <summary>
        /// Disposing only disconnects, so a using block around a connected client ends the
        /// connection.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Every request builder in this class starts here, so an override changes all of them.
        /// </summary>
        public virtual XElement CreateRequest(string code)
        {
            return HttpExtensions.CreateRequest(code);
        }

        /// <summary>
        /// Every exchange in this class passes through here. CheckError runs on the reply before it
        /// is returned, so error handling sits in one place for all callers.
        /// </summary>
        protected virtual async Task<XElement> SendXmlAsync(XElement xml)
        {
            var stream = GZip.Zip(xml);

            MemoryStream resultstream = new MemoryStream();

            await SendAsync(stream, resultstream);

            var result = GZip.UnzipXml(resultstream);

            result.CheckError();

            return result;
        }

        /// <summary>
        /// Null requests are dropped, so optional builders such as CreateWriteRequest can be passed
        /// directly. An all-null array still sends an empty Requests element, unlike
        /// SendMultipleXmlAsync.
        /// </summary>
        public async Task<IEnumerable<XElement>> SendRequests(params XElement[] array)
        {
            var requests = new XElement("Requests");

            foreach (var i in array)
            {
                if (i != null)
                {
                    requests.Add(i);
                }
            }

            var result = await SendXmlAsync(requests);

            return result.Elements("Response");
        }

        /// <summary>
        /// Returns null when the reply holds no Response element.
        /// </summary>
        public async Task<XElement> Send(XElement request)
        {
            return (await SendRequests(request)).FirstOrDefault();
        }

        /// <summary>
        /// Table is the name of type T, so T must carry the table's name. Parameters are referenced
        /// in options as {0}, {1} and so on, as IsExisted does.
        /// </summary>
        public XElement CreateReadRequest<T>(string columns, string options, params object[] parameters)
        {
            var request = CreateRequest("Read");
            request.SetAttributeValue("Table", typeof(T).Name);
            request.SetAttributeValue("Columns", columns);
            request.SetAttributeValue("Options", options);
            request.Parameters(parameters);

            return request;
        }

        /// <summary>
        /// Returns null when the list has no changes; Write, WriteWithoutConsume and the batching
        /// methods all skip a null request.
        /// </summary>
        public XElement CreateWriteRequest<T>(DbList<T> list)
        {
            var chgXml = list.ChangesToXml();

            if (chgXml.Count() == 0)
            {
                return null;
            }

            var request = CreateRequest("Write");
            request.SetAttributeValue("Table", typeof(T).Name);

            if (chgXml != null)
            {
                foreach (var i in chgXml)
                {
                    request.Add(i);
                }
            }

            return request;
        }

        public virtual async Task<DbList<T>> Read<T>(string columns, string options, params object[] parameters)
        {
            var request = CreateReadRequest<T>(columns, options, parameters);
            var result = await Send(request);

            return DbList<T>.FromXml(result);
        }

        /// <summary>
        /// Prepends "top 1 " to columns: "Id, Name" becomes "top 1 Id, Name". Returns default(T)
        /// when no row comes back.
        /// </summary>
        public virtual async Task<T> ReadOne<T>(string columns, string options, params object[] parameters)
        {
            var r = await Read<T>("top 1 " + columns, options, parameters);

            return r.FirstOrDefault();
        }

        /// <summary>
        /// AcceptChanges runs only after Send completes without throwing, so a failed write leaves
        /// the list's changes pending for another try.
        /// </summary>
        public virtual async Task Write<T>(DbList<T> list)
        {
            var request = CreateWriteRequest<T>(list);

            if (request == null)
            {
                return;
            }

            if (TrackTables.Contains(typeof(T).Name))
            {
                request.SetAttrValue("Track", true);
            }

            var result = await Send(request);

            list.AcceptChanges();
        }

        /// <summary>
        /// Same as Write, except that the request also carries IsNotConsume set to true.
        /// </summary>
        public virtual async Task WriteWithoutConsume<T>(DbList<T> list)
        {
            var request = CreateWriteRequest<T>(list);

            if (request == null)
            {
                return;
            }
            request.SetAttrValue("IsNotConsume", true);
            if (TrackTables.Contains(typeof(T).Name))
            {
                request.SetAttrValue("Track", true);
            }

            var result = await Send(request);

            list.AcceptChanges();
        }

        /// <summary>
        /// Same batching as SendRequests, but no list's changes are accepted here. Callers that
        /// build requests with CreateWriteRequest must accept them after this returns.
        /// </summary>
        public virtual async Task<IEnumerable<XElement>> WriteAll(params XElement[] array)
        {
            var requests = new XElement("Requests");

            foreach (var i in array)
            {
                if (i != null)
                {
                    requests.Add(i);
                }
            }

            var result = await SendXmlAsync(requests);

            return result.Elements("Response");
        }

        /// <summary>
        /// Sends Name, Max and Count and reads the Value element of the reply as an int.
        /// </summary>
        public virtual async Task<Int32> CreateID(string name, int max = Int32.MaxValue, int count = 1)
        {
            var req = CreateRequest("CreateID");
            req.SetAttributeValue("Name", name);
            req.SetAttributeValue("Max", max);
            req.SetAttributeValue("Count", count);

            return (await Send(req)).GetElementValue<int>("Value");
        }

        public virtual async Task<T> ExecuteScalar<T>(string cmd, params object[] parameters)
        {
            var request = CreateRequest("ExecuteScalar");
            request.SetAttributeValue("Cmd", cmd);
            request.Parameters(parameters);

            var r = await Send(request);

            return r.GetElementValue<T>("Value");
        }

        /// <summary>
        /// The command is lowercased and split on space, parentheses, square brackets, '=', '&lt;'
        /// and '&gt;'. If any word is "update" or "delete" and any word equals a lowercased tracked
        /// table, Track is set. For example, "UPDATE [WorkTask] SET x=1" yields "update" and
        /// "worktask", so the request is flagged when WorkTask is tracked. "dbo.WorkTask" stays the
        /// single word "dbo.worktask" and does not match.
        /// </summary>
        public XElement CreateExecuteRequest(string cmd, params object[] parameters)
        {
            var request = CreateRequest("Execute");
            request.SetAttributeValue("Cmd", cmd);
            request.Parameters(parameters);

            var words = cmd.ToLower().Split(" ()[]=<>".ToArray());

            if (words.FirstOrDefault(m => m == "update") != null || words.FirstOrDefault(m => m == "delete") != null)
            {
                foreach (var t in TrackTables)
                {
                    var tableName = t.ToLower();
                    if (words.FirstOrDefault(m => m == tableName) != null)
                    {
                        request.SetAttrValue("Track", true);
                    }
                }
            }

            return request;
        }

        /// <summary>
        /// Uses the same Track rule as CreateExecuteRequest and adds NotifyTable with the name of
        /// T.
        /// </summary>
        public XElement CreateExecuteNotifyRequest<T>(string cmd, params object[] parameters)
        {
            var request = CreateRequest("ExecuteNotify");
            request.SetAttributeValue("Cmd", cmd);
            request.SetAttributeValue("NotifyTable", typeof(T).Name);
            request.Parameters(parameters);

            var words = cmd.ToLower().Split(" ()[]=<>".ToArray());

            if (words.FirstOrDefault(m => m == "update") != null || words.FirstOrDefault(m => m == "delete") != null)
            {
                foreach (var t in TrackTables)
                {
                    var tableName = t.ToLower();
                    if (words.FirstOrDefault(m => m == tableName) != null)
                    {
                        request.SetAttrValue("Track", true);
                    }
                }
            }

            return request;
        }

        public virtual async Task<int> Execute(string cmd, params object[] parameters)
        {
            var request = CreateExecuteRequest(cmd, parameters);

            var r = await Send(request);

            return r.GetElementValue<int>("Value");
        }

        public virtual async Task<int> ExecuteNotify<T_notifyTable>(string cmd, params object[] parameters)
        {
            var request = CreateExecuteNotifyRequest<T_notifyTable>(cmd, parameters);

            var r = await Send(request);

            return r.GetElementValue<int>("Value");
        }

        public virtual async Task<int> Count(string tableName, string columns, string options, params object[] parameters)
        {
            var request = CreateRequest("Count");
            request.SetAttributeValue("Table", tableName);
            request.SetAttributeValue("Columns", columns);
            request.SetAttributeValue("Options", options);
            request.Parameters(parameters);

            var r = await Send(request);

            return r.GetElementValue<int>("Value");
        }

        /// <summary>
        /// Builds "where column={0}" with value as parameter 0; true when the count is above zero.
        /// </summary>
        public virtual async Task<bool> IsExisted(string tableName, string column, object value)
        {
            return await Count(tableName, column, "where " + column + "={0}", value) > 0;
        }

        public virtual async Task Insert<T>(params T[] values)
        {
            var datalist = new DbList<T>();

            foreach (T i in values)
            {
                datalist.Add(i);
            }

            await Write(datalist);
        }

        /// <summary>
        /// Each value is added, accepted and then marked Modified, so the write carries it as a
        /// changed existing row rather than as a new one.
        /// </summary>
        public virtual async Task Update<T>(params T[] values)
        {
            var datalist = new DbList<T>();

            foreach (T i in values)
            {
                datalist.Add(i);
                datalist.AcceptChange(i);
                datalist.SetItemState(i, ItemState.Modified);
            }

            await Write(datalist);
        }

        /// <summary>
        /// Each value is accepted before Remove, so the removal applies to a row the list treats as
        /// existing, as in Update.
        /// </summary>
        public virtual async Task Delete<T>(params T[] values)
        {
            var datalist = new DbList<T>();

            foreach (T i in values)
            {
                datalist.Add(i);
                datalist.AcceptChange(i);
                datalist.Remove(i);
            }

            await Write(datalist);
        }

        public async Task<DataTable> Query<T>(string columns, string options, params object[] parameters)
        {
            return await Query(typeof(T).Name, columns, options, parameters);
        }

        /// <summary>
        /// Text is joined as is: Query("WorkTask", "Id", "where Id={0}", 5) sends "select Id from
        /// WorkTask where Id={0}" with 5 as parameter 0.
        /// </summary>
        public async Task<DataTable> Query(string name, string columns, string options, params object[] parameters)
        {
            var select = "select " + columns + " from " + name + " " + options;

            return await Query(select, parameters);
        }

        public virtual async Task<DataTable> Query(string select, params object[] parameters)
        {
            var request = CreateRequest("Query");
            request.SetAttributeValue("Select", select);
            request.Parameters(parameters);

            var result = await Send(request);

            // Reads the DataTable child of the first Response.
            return DbTableExtensions.FromXml(result.Element("DataTable"));
        }

        /// <summary>
        /// GetChanges returns null when nothing changed, and then nothing is sent. AcceptChanges
        /// follows only a completed Send, and Track checks TableName exactly.
        /// </summary>
        public virtual async Task Save(DataTable table)
        {
            var changes = table.GetChanges();

            if (changes == null)
            {
                return;
            }

            var request = CreateRequest("Save");

            if (TrackTables.Contains(table.TableName))
            {
                request.SetAttrValue("Track", true);
            }

            request.Add(changes.ToXml());

            await Send(request);

            table.AcceptChanges();
        }
    }

    public static class HttpExtensions
    {
        /// <summary>
        /// The default of 900 seconds is fifteen minutes.
        /// </summary>
        public static System.Net.Http.HttpClient Create(int timeoutInSecond = 900)
        {
            var client = new System.Net.Http.HttpClient();
            client.Timeout = TimeSpan.FromSeconds(timeoutInSecond);
            return client;
        }

        /// <summary>
        /// EnsureSuccessStatusCode throws on a non-success status before the body is read. The
        /// zipped stream, content and response are disposed when the method ends.
        /// </summary>
        public static async Task<XElement> SendXmlAsync(this System.Net.Http.HttpClient client, string url, XElement xml)
        {
            using (var ms = GZip.Zip(xml))
            using (var content = new System.Net.Http.StreamContent(ms))
            using (var response = await client.PostAsync(url, content))
            {
                response.EnsureSuccessStatusCode();

                var result = GZip.UnzipXml(await response.Content.ReadAsStreamAsync());

                result.CheckError();

                return result;
            }
        }


        /// <summary>
        /// Returns every child of the reply, not only Response elements. When every request is
        /// null, it returns an empty sequence without calling the server.
        /// </summary>
        public static async Task<IEnumerable<XElement>> SendMultipleXmlAsync(this System.Net.Http.HttpClient client, string url, params XElement[] array)
        {
            var request = new XElement("Requests");

            foreach (var i in array)
            {
                if (i != null)
                {
                    request.Add(i);
                }
            }

            if (request.Elements().Count() == 0)
                return request.Elements();

            var result = await SendXmlAsync(client, url, request);

            return result.Elements();
        }

        public static async Task<XElement> GetXmlAsync(this System.Net.Http.HttpClient client, string url)
        {
            using (var response = await client.GetAsync(url))
            {
                response.EnsureSuccessStatusCode();

                var result = GZip.UnzipXml(await response.Content.ReadAsStreamAsync());

                result.CheckError();

                return result;
            }
        }

        /// <summary>
        /// Returns raw bytes with no unzip or CheckError, unlike GetXmlAsync.
        /// </summary>
        public static async Task<byte[]> Get(this System.Net.Http.HttpClient client, string url)
        {
            using (var response = await client.GetAsync(url))
            {
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        /// <summary>
        /// The caller's stream goes into StreamContent, which the using disposes, so the stream is
        /// disposed with it.
        /// </summary>
        public static async Task<byte[]> Post(this System.Net.Http.HttpClient client, string url, Stream stream)
        {
            using (var content = new System.Net.Http.StreamContent(stream))
            using (var response = await client.PostAsync(url, content))
            {
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        /// <summary>
        /// Every request is a Request element whose Code names the operation, such as Read, Write,
        /// Execute or Query.
        /// </summary>
        public static XElement CreateRequest(string code)
        {
            var req = new XElement("Request");
            req.SetAttributeValue("Code", code);

            return req;
        }

        public static XElement CreateResponse()
        {
            return new XElement("Response");
        }
    }
}
