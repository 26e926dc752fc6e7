/*
 * Sets up a loopback HttpListener WebSocket server, a ClientWebSocket and a TCP listener. It
 * checks SendStream and ReceiveStream between the two WebSocket ends, then checks that ProxyPair
 * forwards bytes from the WebSocket side to the TCP peer and back.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J20: ProxyPair relaying between a WebSocket and a TCP peer, and WebSocket stream transfer, on loopback.</summary>
    public class WebSocketProxyTests
    {
        [Fact]
        public async Task PairRelaysBothWaysAndStreamsTransfer()
        {
            // Binding port 0 lets the system pick a free port, which is released at once so the
            // HttpListener prefix can name it.
            var port = ((Func<int>)(() => { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); var p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }))();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var tcpListener = new TcpListener(IPAddress.Loopback, 0);
            tcpListener.Start();
            try
            {
                // Accepting runs in the background because GetContextAsync completes only when the
                // client below connects.
                var serverSocket = Task.Run(async () => (await (await http.GetContextAsync()).AcceptWebSocketAsync(null)).WebSocket);
                var web = new ClientWebSocket();
                await web.ConnectAsync(new Uri("ws://127.0.0.1:" + port + "/"), CancellationToken.None);
                using var server = await serverSocket;

                // Stream transfer over the socket itself.
                var data = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();
                // Sending is not awaited yet, because the receiver must read at the same time for
                // the transfer to finish.
                var sending = server.SendStream(new MemoryStream(data), data.Length);
                var received = new MemoryStream();
                await web.ReceiveStream(received);
                await sending;
                Assert.Equal(data, received.ToArray());
                // Only the given length is sent, as one whole message.
                sending = server.SendStream(new MemoryStream(data), 10000);
                received = new MemoryStream();
                // The timeout turns a receive that never sees the end of the message into a
                // failure instead of a hang.
                await web.ReceiveStream(received).WaitAsync(TimeSpan.FromSeconds(5));
                await sending;
                Assert.Equal(data.Take(10000), received.ToArray());

                // The pair: the web side talks to the TCP peer through the proxy.
                var tcp = new TcpClient();
                // The accept starts before the connect, so the pending accept picks up this
                // client.
                var accept = tcpListener.AcceptTcpClientAsync();
                await tcp.ConnectAsync(IPAddress.Loopback, ((IPEndPoint)tcpListener.LocalEndpoint).Port);
                using var peer = await accept;
                // The proxy is given the client WebSocket and the TCP client. Data the server
                // sends reaches peer this way, and peer's writes come back to server.
                var pair = new ProxyPair(web, tcp);
                pair.Run();

                await server.SendAsync(new ArraySegment<byte>(new byte[] { 1, 2, 3 }), WebSocketMessageType.Binary, true, CancellationToken.None);
                var buffer = new byte[3];
                // Without a read timeout, ReadExactly would block forever if the proxy never
                // forwarded the bytes.
                peer.GetStream().ReadTimeout = 5000;
                peer.GetStream().ReadExactly(buffer);
                Assert.Equal(new byte[] { 1, 2, 3 }, buffer);

                peer.GetStream().Write(new byte[] { 9, 8 });
                var reply = new MemoryStream();
                await server.ReceiveStream(reply).WaitAsync(TimeSpan.FromSeconds(5));
                Assert.Equal(new byte[] { 9, 8 }, reply.ToArray());
                pair.Stop();
            }
            finally
            {
                tcpListener.Stop();
                http.Stop();
            }
        }
    }
}
