using System;
using System.Net.Sockets;
using System.Diagnostics;
using System.Threading;


namespace System.Net
{
    public class PacketProxy
    {
        public static int Port { get; set; } = 6360;
        private TcpClient m_destinationClient;
        public TcpClient SourceClient { get; set; }

        private string m_destinationIP { get; set; }
        private int m_destinationPort { get; set; }

        public void Run()
        {
            Stopwatch TestLevelTimer = new Stopwatch();

            try
            {
                //The first record send to the proxy should be the destination ip and port
                string packet = SourceClient.ReadPacket(30);
                Trace.WriteLine("Received From Terminal:" + packet);

                //Separate the packet into 2 parts
                string destIP = "";
                int destPort = 0;
                this.ExtractIPPort(packet, out destIP, out destPort);

                m_destinationClient = new TcpClient();
                m_destinationClient.Connect(destIP, destPort);

                //Notify the application layer that the proxy connect to the destination
                //successfully
                string connectAck = "Proxy Connected To Pinpad";
                SourceClient.SendPacket(connectAck);
                Trace.WriteLine("Sent To Terminal:" + connectAck);

                //Start the timer
                TestLevelTimer.Start();

                //Start the interception logic
                while (true)
                {
                    //A test should not last more than 3 minutes
                    if (TestLevelTimer.Elapsed.TotalMinutes > 3)
                    {
                        break;
                    }

                    //If the source terminal lost connection, stop the test (a closed socket polls readable with nothing to read)
                    if (!SourceClient.Connected || (SourceClient.Client.Poll(0, SelectMode.SelectRead) && SourceClient.Available == 0))
                    {
                        break;
                    }

                    //If no data from the source terminal, wait a bit
                    if (SourceClient.Available == 0)
                    {
                        Thread.Sleep(500);
                        continue;
                    }

                    //Receive from the source client and send to the dest client
                    string requestToNacc = SourceClient.ReadPacket(30);
                    Trace.WriteLine("Received From Terminal:" + requestToNacc);

                    m_destinationClient.SendPacket(requestToNacc);
                    Trace.WriteLine("Sent To Pinpad:" + requestToNacc);

                    //Receive from the dest client and send to the source client
                    string respFromNacc = m_destinationClient.ReadPacket(30);
                    Trace.WriteLine("Received From Pinpad:" + respFromNacc);

                    SourceClient.SendPacket(respFromNacc);
                    Trace.WriteLine("Sent To Terminal:" + respFromNacc);

                }
            }
            catch (Exception e)
            {
                e.Log();
            }
            finally
            {
                TestLevelTimer.Stop();
                if (m_destinationClient != null && m_destinationClient.Connected)
                {
                    m_destinationClient.Close();
                }
                if (SourceClient.Connected)
                {
                    SourceClient.Close();
                }
            }
        }

        private void ExtractIPPort(string str, out string ip, out int port)
        {
            ip = "";
            port = 0;

            //Destination ip and port are seperated by a comma
            string[] workerray = str.Split(',');

            //The first item is ip and second item is port
            if (workerray.Length >= 1)
            {
                ip = workerray[0];
            }
            if (workerray.Length >= 2)
            {
                port = workerray[1].ToInt();
            }
        }
    }
}
