/*
 * Runs the client-server and packet code over real loopback sockets. The first test hosts an
 * HttpListener whose loop unzips each posted body, answers its Request elements from an in-memory
 * SQLite database through Answer, and zips the Responses back. The client's Insert, Read, Write,
 * Delete, CreateID and Count calls all reach that loop through SendAsync. The second test puts a
 * PacketProxy between a terminal and a pinpad socket. The terminal's first packet names the
 * pinpad's host and port, and later packets are relayed both ways.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J11 gzipped XML requests over loopback HTTP; J20 length-prefixed packets and the packet proxy over loopback TCP.</summary>
    [Collection("Culture")]
    public class NetTests
    {
        /// <summary>The client side as an app supplies it: SendAsync posts the gzipped request.</summary>
        class HttpConnectionClient : ConnectionClient
        {
            /// <summary>
            /// Must be set before the first call, since every request is posted to this address.
            /// </summary>
            public string Url;
            /// <summary>
            /// Created once with HttpExtensions.Create(10), kept for the client's lifetime and
            /// disposed in Disconnect.
            /// </summary>
            readonly HttpClient m_client = HttpExtensions.Create(10);
            public override async Task SendAsync(Stream request, Stream response) => await response.WriteAsync(await m_client.Post(Url, request));
            /// <summary>
            /// HTTP needs no session here, so Connect has nothing to open.
            /// </summary>
            public override Task Connect() => Task.CompletedTask;
            public override void Disconnect() => m_client.Dispose();
        }

        /// <summary>
        /// Binding to port 0 lets the operating system pick a free port. The listener is stopped at
        /// once so that HttpListener can take that port.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>A server answering Read, Write and CreateID with 004's own data calls.</summary>
        static XElement Answer(SQLiteConnection conn, XElement requests)
        {
            // One response element is added per request, in request order.
            var responses = new XElement("Responses");
            foreach (var req in requests.Elements("Request"))
            {
                var rsp = HttpExtensions.CreateResponse();
                switch ((string)req.Attribute("Code"))
                {
                    case "Read": rsp.Add(conn.ReadToXml((string)req.Attribute("Table"), (string)req.Attribute("Columns"), (string)req.Attribute("Options"), req.Parameters())); break;
                    // Write sends no data back, so its response element stays empty.
                    case "Write": conn.XmlWrite(req.Elements().ToList()); break;
                    case "CreateID": rsp.SetElemValue("Value", conn.CreateID((string)req.Attribute("Name"), (int)req.Attribute("Max"), (int)req.Attribute("Count"))); break;
                    // An unknown code is recorded as an error on the Responses element. The test
                    // below expects the client to raise it as an AppException with this message.
                    default: responses.SetError(new AppException("Unknown request {0}", (string)req.Attribute("Code"))); break;
                }
                responses.Add(rsp);
            }
            return responses;
        }

        [Fact]
        public async Task ClientReadsWritesAndAllocatesThroughGzippedXml()
        {
            // Instance is static, so setting it to the SQLite factory here applies to every later
            // data call in the process.
            DbTableExtensions.Instance = SQLiteFactory.Instance;
            using var conn = new SQLiteConnection("Data Source=:memory:");
            conn.Open();
            conn.Execute(DataAccessTests.Table);
            var url = "http://127.0.0.1:" + FreePort() + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            var server = Task.Run(async () =>
            {
                // The loop never exits on its own; stopping the listener in finally is what ends
                // it.
                while (true)
                {
                    var ctx = await listener.GetContextAsync();
                    // The whole body is copied into memory before it is unzipped.
                    var body = new MemoryStream();
                    await ctx.Request.InputStream.CopyToAsync(body);
                    GZip.Zip(Answer(conn, GZip.UnzipXml(body))).CopyTo(ctx.Response.OutputStream);
                    ctx.Response.Close();
                }
            });
            using var client = new HttpConnectionClient { Url = url };
            try
            {
                await client.Insert(new eTestRow { Id = 1, Name = "one", Amount = 2.5m }, new eTestRow { Id = 2, Name = "two" });
                var rows = await client.Read<eTestRow>("Id, Name, Amount", "WHERE Id >= {0} ORDER BY Id", 1);
                Assert.Equal(new[] { "one", "two" }, rows.Select(r => r.Name));
                Assert.Equal(2.5m, rows[0].Amount);
                // Rows just read are expected to carry no changes, so the later Write sends only
                // the edit to row 2.
                Assert.False(rows.HasChanges());

                rows[1].Name = "TWO";
                await client.Write(rows);
                await client.Delete(rows[0]);
                Assert.Equal(new[] { "TWO" }, (await client.Read<eTestRow>("*", "")).Select(r => r.Name));
                // Asking a fresh TxID counter for 3 IDs returns the first one, 1. The next single
                // call then gets 4, so 1 to 3 were reserved.
                Assert.Equal(1, await client.CreateID("TxID", int.MaxValue, 3));
                Assert.Equal(4, await client.CreateID("TxID"));

                // Answer has no Count case, so this request takes the default branch.
                var error = await Assert.ThrowsAsync<AppException>(() => client.Count("eTestRow", "*", ""));
                Assert.Equal("Unknown request Count", error.Message);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public async Task PacketsAndProxyOverLoopback()
        {
            var pinpad = new TcpListener(IPAddress.Loopback, 0);
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            pinpad.Start();
            proxy.Start();
            try
            {
                var pinpadSide = Task.Run(() =>
                {
                    using var c = pinpad.AcceptTcpClient();
                    // The pinpad side reads one packet, answers it with an ACK: prefix, and closes
                    // when the using block ends.
                    c.SendPacket("ACK:" + c.ReadPacket(5));
                });
                // Run is expected to return once the terminal disconnects, which completes this
                // task.
                var proxySide = Task.Run(async () => new PacketProxy { SourceClient = await proxy.AcceptTcpClientAsync() }.Run());

                using (var terminal = new TcpClient())
                {
                    await terminal.ConnectAsync(IPAddress.Loopback, ((IPEndPoint)proxy.LocalEndpoint).Port);
                    // The first packet tells the proxy where to connect: a host and a port
                    // separated by a comma.
                    terminal.SendPacket("127.0.0.1," + ((IPEndPoint)pinpad.LocalEndpoint).Port);
                    Assert.Equal("Proxy Connected To Pinpad", terminal.ReadPacket(5));
                    // A 3004-character packet checks that a long message arrives whole through
                    // both hops.
                    var request = new string('x', 3000) + "\u001cEND";
                    terminal.SendPacket(request);
                    // The reply is read with the stream's async ReadPacketAsync, not with the
                    // client's ReadPacket.
                    Assert.Equal("ACK:" + request, await terminal.GetStream().ReadPacketAsync());
                }
                // The proxy stops once the terminal hangs up.
                Assert.True(proxySide.Wait(TimeSpan.FromSeconds(5)));
                Assert.True(pinpadSide.Wait(TimeSpan.FromSeconds(5)));
            }
            finally
            {
                // Both listeners are stopped even when an assertion fails, which frees their
                // ports.
                pinpad.Stop();
                proxy.Stop();
            }
        }
    }
}
