using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Threading.Tasks;

namespace System.Net
{
    public static class TcpClientExtensions
    {
        public static void SendPacket(this TcpClient tcpClient, string text)
        {
            tcpClient.GetStream().SendPacket(text);
        }

        public static string ReadPacket(this TcpClient tcpClient, int timeoutSeconds)
        {
            return tcpClient.GetStream().ReadPacket(timeoutSeconds);
        }

        public static void SendPacket(this Stream netStream, string text)
        {
            netStream.WriteTimeout = 5000;

            //Convert the request string into a byte array
            byte[] request = Encoding.ASCII.GetBytes(text);

            //Get the length of the request and send it first in a 2 byte code
            byte[] length = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)request.Length));

            //-------------------------------------
            //Now write the header
            netStream.Write(length, 0, 2);


            //--------------------------
            //Write the actual message
            netStream.Write(request, 0, request.Length);

            netStream.Flush();
        }

        public static string ReadPacket(this Stream netStream, int timeoutSeconds)
        {
            netStream.ReadTimeout = timeoutSeconds * 1000;

            //-------------------------------------
            //Read the header which contains the length of the packet
            byte[] header = new byte[2];

            int numOfByteRead = netStream.Read(header, 0, 2);
            if (numOfByteRead < 2)
            {
                throw new ApplicationException("Cannot read the packet leading byte");
            }

            //Convert the 2 byte header to network short
            short len = BitConverter.ToInt16(header, 0);
            len = IPAddress.NetworkToHostOrder(len);
            if (len <= 0)
            {
                throw new ApplicationException(String.Format("Invalid packet length [{0}]", len));
            }

            //Set the read time out like 5 seconds
            netStream.ReadTimeout = 500;

            //-------------------------------------
            //Read the actual message with the specified length
            byte[] rspBuf = new byte[len];

            //-------------------------------------
            //Due to the network delay, we try to read multi-times to+ receive the response
            int count = 0;
            int left = len;
            bool finished = false;

            //The buf offset where the new data is written to
            int start = 0;
            do
            {
                try
                {
                    //Read data until the length we expect or a time out exception is caught.
                    numOfByteRead = netStream.Read(rspBuf, start, left);
                    if (numOfByteRead == left)
                    {
                        finished = true;
                        break;
                    }
                }
                catch
                {
                    numOfByteRead = 0;
                };

                start += numOfByteRead;
                left -= numOfByteRead;
                count++;
            }
            while (count!=10); //Read for at most 10 times

            if (finished)
            {
                return Encoding.ASCII.GetString(rspBuf, 0, len);
            }

            throw new ApplicationException("Read timeout.");
        }

        public static async Task<string> ReadPacketAsync(this Stream netStream)
        {
            //-------------------------------------
            //Read the header which contains the length of the packet
            byte[] header = new byte[2];

            int numOfByteRead = await netStream.ReadAsync(header, 0, 2);
            if (numOfByteRead < 2)
            {
                throw new ApplicationException("Cannot read the packet leading byte");
            }

            //Convert the 2 byte header to network short
            short len = BitConverter.ToInt16(header, 0);
            len = IPAddress.NetworkToHostOrder(len);
            if (len <= 0)
            {
                throw new ApplicationException(String.Format("Invalid packet length [{0}]", len));
            }

            //-------------------------------------
            //Read the actual message with the specified length
            byte[] rspBuf = new byte[len];

            //-------------------------------------
            //Due to the network delay, we try to read multi-times to+ receive the response
            int count = 0;
            int left = len;
            bool finished = false;

            //The buf offset where the new data is written to
            int start = 0;
            do
            {
                try
                {
                    //Read data until the length we expect or a time out exception is caught.
                    numOfByteRead = await netStream.ReadAsync(rspBuf, start, left);
                    if (numOfByteRead == left)
                    {
                        finished = true;
                        break;
                    }
                }
                catch
                {
                    numOfByteRead = 0;
                };

                start += numOfByteRead;
                left -= numOfByteRead;
                count++;
            }
            while (count != 10); //Read for at most 10 times

            if (finished)
            {
                return Encoding.ASCII.GetString(rspBuf, 0, len);
            }

            throw new ApplicationException("Packet length is less than expected ");
        }
    }
}
