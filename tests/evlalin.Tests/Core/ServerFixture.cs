using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvlalinServer;

namespace evlalin.Tests.Core
{
    /// <summary>
    /// EvlalinServer in-process on a free loopback port with a fresh SQLite file and these rows:
    /// users 1 (tech@example.com, "Secret#1") and 2 (super@example.com, "Secret#2"), two stock
    /// items and work order 1001 with one line.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        const string Seed = @"<Seed>
  <eUser UserID='1' UserName='Tina Tech' Email='tech@example.com' Timezone='Eastern Standard Time' />
  <eUser UserID='2' UserName='Sam Super' Email='super@example.com' />
  <eUserCredential UserID='1' Password='RPHxmZaw93Kb0OInE4OfPg==' Salt='c2FsdDE=' />
  <eUserCredential UserID='2' Password='qe7FiT+e9xT6FqIuSePGIg==' Salt='c2FsdDI=' />
  <eStockItem StockItemID='1' ItemName='Receipt printer' Serialized='true' />
  <eStockItem StockItemID='2' ItemName='Paper roll' Consumable='true' />
  <eStockItem StockItemID='3' ItemName='Cable' Consumable='true' />
  <eWorkOrder WorkOrderID='1001' StoreName='Acme Downtown' Status='Open' />
  <eWorkOrderLine WorkOrderID='1001' LineNumber='1' ProgressStatus='Dispatched' TechnicianID='1' />
</Seed>";

        readonly string m_Dir = Path.Combine(Path.GetTempPath(), "evlalin-test-" + Guid.NewGuid().ToString("N"));

        public ServerFixture()
            : this("")
        {
        }

        ServerFixture(string rows, params string[] options)
        {
            Directory.CreateDirectory(m_Dir);
            File.WriteAllText(Path.Combine(m_Dir, "seed.xml"), Seed.Replace("</Seed>", rows + "</Seed>"));
            Server = Program.Start(options.Concat(new[] { "--db", Path.Combine(m_Dir, "test.db"), "--seed", Path.Combine(m_Dir, "seed.xml"),
                "--mail", Path.Combine(m_Dir, "mail"), "--storage", Path.Combine(m_Dir, "storage") }).ToArray());
        }

        /// <summary>
        /// A server with these rows besides the usual ones, started with these options (e.g.
        /// "--version", "7.0"; "--seed", ReadmeSeed for the README's rows instead).
        /// </summary>
        public static ServerFixture Start(string rows, params string[] options)
        {
            return new ServerFixture(rows, options);
        }

        /// <summary>
        /// Runs a query on the server's store, between its requests.
        /// </summary>
        public global::System.Data.DataTable Query(string sql, params object[] parameters)
        {
            lock (Server.Store)
                return Server.Store.QueryTable(null, sql, parameters);
        }

        public Server Server { get; }

        /// <summary>
        /// The README's example rows, stubs/EvlalinServer/seed.xml.
        /// </summary>
        public static string ReadmeSeed => Path.GetFullPath(Path.Combine(global::System.AppContext.BaseDirectory, "../../../../../stubs/EvlalinServer/seed.xml"));

        /// <summary>
        /// Where the server writes the mail it sends.
        /// </summary>
        public string MailDir => Path.Combine(m_Dir, "mail");

        public async Task<HttpCsvAccess> LoginAsync(string email = "tech@example.com", string password = "Secret#1")
        {
            var access = new HttpCsvAccess(Server.BaseUrl);
            await access.Login(email, password);
            // As the app does after its login: work orders and reports convert times through Tz,
            // which knows the zone the users' rows name. Tz is process-wide, and an earlier test
            // (the app's login among them) may have loaded it from another server.
            await CoreRows.InitTzAsync(access);
            return access;
        }

        public void Dispose()
        {
            Server.Dispose();
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(m_Dir, true);
        }

        /// <summary>
        /// Where the server keeps the files put in its storage.
        /// </summary>
        public string StorageDir => Path.Combine(m_Dir, "storage");
    }
}
