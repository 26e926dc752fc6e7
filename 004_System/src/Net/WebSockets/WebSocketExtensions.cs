/*
 * Moves one WebSocket message between the socket and a Stream in 8 KB chunks. ReceiveStream
 * appends the frames of one incoming message to the stream until the end-of-message flag arrives,
 * and SendStream reads a given number of bytes from the stream and sends them as a single binary
 * message.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using System.IO;

namespace System.Net.WebSockets
{
    public static class WebSocketExtensions
    {
        public static async Task<WebSocketReceiveResult> ReceiveStream(this WebSocket Socket, Stream stream)
        {
            byte[] buffer = new byte[8 * 1024];
            ArraySegment<byte> segment = new ArraySegment<byte>(buffer);

            var token = new CancellationToken();
            WebSocketReceiveResult result;
            do
            {
                // A fresh token from a new CancellationTokenSource is made for each receive and is
                // never cancelled, so a receive waits until data or a close arrives.
                token = new CancellationTokenSource().Token;
                result = await Socket.ReceiveAsync(segment, token);

                // On a close frame the result is returned at once, and nothing from that frame is
                // written to the stream.
                if (result.MessageType == WebSocketMessageType.Close)
                    return result;

                stream.Write(buffer, 0, result.Count);
            }
            while (!result.EndOfMessage);

            return result;
        }

        public static async Task SendStream(this WebSocket Socket, Stream stream, long length)
        {
            byte[] buffer = new byte[8 * 1024];

            long sent = 0;

            while (sent < length)
            {
                // Each read asks for at most the bytes still owed, so exactly length bytes are
                // sent. A zero-byte read waits 100 ms and tries again rather than ending early.
                var count = await stream.ReadAsync(buffer, 0, (int)Math.Min(buffer.Length, length - sent));

                if (count > 0)
                {
                    var segment = new ArraySegment<byte>(buffer, 0, count);

                    sent += count;

                    // Only the frame that brings sent up to length is marked final; for length
                    // 20000 the frames carry 8192, 8192 and 3616 bytes.
                    await Socket.SendAsync(segment, WebSocketMessageType.Binary, sent == length, CancellationToken.None);
                }
                else
                    await Task.Delay(100);
            }
        }
    }
}
