using System;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Threading;
using System.Diagnostics;


namespace System.Net
{
    public class ProxyPair
    {
        private ClientWebSocket WebSocket { get; set; }
        private TcpClient Tcp { get; set; }
        private byte[] TcpData { get; set; } = new byte[8192];
        private byte[] WebData { get; set; } = new byte[8192];

        public ProxyPair(ClientWebSocket web, TcpClient tcp)
        {
            WebSocket = web;
            Tcp = tcp;
        }

        public async void Run()
        {
            //Receive the response from the tcp channel and push the data into the web channel
            Tcp.Client.BeginReceive(TcpData, 0, TcpData.Length, SocketFlags.None, new AsyncCallback(OnTcpReceived), Tcp);

            //Receive the response from the web channel and push the data into the tcp channel
            var buffer = new ArraySegment<byte>(WebData);

            try
            {
                while (WebSocket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await WebSocket.ReceiveAsync(buffer, CancellationToken.None);

                    if (result.Count > 0)
                    {
                        Trace.WriteLine(String.Format("Web Socket Data Received: {0}", result.Count));

                        Tcp.Client.Send(WebData, result.Count, SocketFlags.None);
                    }
                }

                //close the web socket if we received a close status
                if (WebSocket.State == WebSocketState.CloseReceived)
                {
                    await WebSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                }
            }
            catch
            {
            }

            //Stop the pair
            Stop();
        }

        private async void OnTcpReceived(IAsyncResult ar)
        {
            try
            {
                //Receive the response
                int BytesRead = Tcp.Client.EndReceive(ar);

                //Stop the proxy if the socket connection failed or lost
                if (BytesRead == 0 || !Tcp.Client.Connected)
                {
                    Stop();
                    return;
                }

                Trace.WriteLine(String.Format("Tcp Data Received: {0}", BytesRead));


                //Send the response from end point to the client machine through its socket
                var buffer = new ArraySegment<byte>(TcpData, 0, BytesRead);

                await WebSocket.SendAsync(buffer, WebSocketMessageType.Binary, true, CancellationToken.None);

                //Loop in
                if (Tcp.Client.Connected)
                {
                    Tcp.Client.BeginReceive(TcpData, 0, TcpData.Length, SocketFlags.None, new AsyncCallback(OnTcpReceived), Tcp);
                }
            }
            catch
            {
                Stop();
            }
        }

        public void Stop()
        {
            try
            {
                if (WebSocket != null)
                {
                    WebSocket.Abort();
                    WebSocket = null;
                }
            }
            catch { };

            try
            {
                if (Tcp != null)
                {
                    Tcp.Close();
                    Tcp = null;
                }
            }
            catch { };
        }
    }
}
