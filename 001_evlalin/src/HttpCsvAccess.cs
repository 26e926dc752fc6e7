/*
 * Sends typed list and group reads and writes to a remote host as CSV text carried inside requests
 * built by the base class. A write serializes only the pending changes of a list or group, posts
 * them and then marks them accepted locally. A read posts a SQL query with its parameters and
 * parses the CSV text of the response back into a typed list. The table name for a write is the
 * element type's simple name.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace evlalin
{
    public class HttpCsvAccess : HttpAccess
    {
        public HttpCsvAccess(string host)
            : base(host)
        {
        }


        public override async Task Write<T>(DbList<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            // A list with no pending changes returns at once, and no request is sent.
            if (!list.HasChanges())
            {
                return;
            }

            var ms = new MemoryStream();
            list.ChangesToCsv(ms, true);
            var request = CreateRequest("WriteCSV");
            request.SetAttrValue("TableName", typeof(T).Name);
            // The CSV bytes are decoded as UTF-8 so that they can travel as the request's text
            // value.
            request.Value = Encoding.UTF8.GetString(ms.ToArray());

            await PostAsync(request, false);
            // Changes are accepted only after the post completes, so if PostAsync throws they stay
            // pending and a later Write sends them again.
            list.AcceptChanges();
        }


        public override async Task<DbList<T>> ReadBase<T>(string sqlQueryString, params object[] parameters)
        {
            var request = CreateRequest("ReadBaseCSV");
            request.SetAttrValue("QueryString", sqlQueryString);
            request.Parameters(parameters.ToArray());

            var resp = await PostAsync(request, true);

            // The response text is re-encoded as UTF-8 and the stream is rewound to position 0, so
            // that FromCsv reads from the start.
            var respBytes = Encoding.UTF8.GetBytes(resp.Value);
            using (var ms = new MemoryStream())
            {
                ms.Write(respBytes, 0, respBytes.Length);
                ms.Position = 0;
                return DbList<T>.FromCsv(ms);
            }
        }


        public override async Task<DbListGroup> QueryGroup(params Query[][] queries)
        {
            var request = CreateRequest("ReadGroupCSV");
            // The nested query arrays are flattened into one sequence, and each query is appended
            // to the request as an XML child.
            foreach (var query in CollectionTools.FlattenArray(queries))
            {
                request.Add(
                    query.ToXml()
                );
            }

            var packedResp = await PostAsync(request, false);
            return DbListGroup.ParseFromCsvPackedXml(this, packedResp);
        }


        public override async Task SaveGroup(DbListGroup listGroup)
        {
            var request = CreateRequest("SaveGroupCSV");
            listGroup.ChangesToCsvPackedXml(request);

            await PostAsync(request, false);
            // This matches Write: the local changes are accepted only once the post has succeeded.
            listGroup.AcceptChanges();
        }
    }
}
