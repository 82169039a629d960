// Stand-in for the locator unit that CatManager reaches over USB (LorbeBex.UsbInterface).
// It plays one connected, configured unit on a loopback TCP port (default: the LorbeBex
// CatUnitPort setting) and answers each command from its state (UnitState.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace CatUnit
{
    /// <summary>
    /// Listens on 127.0.0.1:port and serves every connection on its own thread; all
    /// connections share one unit state.
    /// </summary>
    public class CatUnitServer
    {
        private const uint KindCommand = 1;
        private const uint KindRawWrite = 2;
        private const uint KindRawRead = 3;
        private const uint KindPresence = 4;

        private TcpListener listener;
        private Thread acceptThread;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private volatile bool running;

        public UnitState State { get; private set; }
        public int Port { get; private set; }

        /// <param name="streamingUnit">Plays a streaming unit (cat24xStreamingUnit) instead of a cat44x.</param>
        public CatUnitServer(bool streamingUnit = false)
        {
            State = new UnitState(streamingUnit);
        }

        /// <summary>Arguments: [port] [streaming].</summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : LorbeBex.Properties.Settings.Default.CatUnitPort;
            CatUnitServer server = new CatUnitServer(args.Length > 1 && args[1] == "streaming");
            server.Start(port);
            Console.WriteLine("CatUnit: unit {0} answering on 127.0.0.1:{1}. Press Ctrl+C to unplug.", server.State.SerialNumber, port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            running = true;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "CatUnit accept" };
            acceptThread.Start();
        }

        /// <summary>
        /// Unplugs the unit: stops listening and closes every open link.
        /// </summary>
        public void Stop()
        {
            running = false;
            try { listener.Stop(); } catch (Exception) { }
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    try { client.Close(); } catch (Exception) { }
                }
                clients.Clear();
            }
            acceptThread?.Join(2000);
        }

        private void AcceptLoop()
        {
            while (running)
            {
                try
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "CatUnit link" }.Start();
                }
                catch (Exception)
                {
                    if (!running)
                    {
                        return;
                    }
                }
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                while (running)
                {
                    byte[] header = ReadExactly(stream, 8);
                    if (header == null)
                    {
                        break;
                    }
                    uint kind = BitConverter.ToUInt32(header, 0);
                    int count = BitConverter.ToInt32(header, 4);
                    byte[] body = ReadExactly(stream, 4 * count);
                    if (body == null)
                    {
                        break;
                    }
                    uint[] words = new uint[Math.Max(count, 0)];
                    for (int i = 0; i < words.Length; i++)
                    {
                        words[i] = BitConverter.ToUInt32(body, 4 * i);
                    }

                    int status;
                    byte[] data;
                    switch (kind)
                    {
                        case KindCommand:
                            uint[] reply;
                            status = State.Command(words, out reply);
                            data = new byte[4 * reply.Length];
                            for (int i = 0; i < reply.Length; i++)
                            {
                                BitConverter.GetBytes(reply[i]).CopyTo(data, 4 * i);
                            }
                            break;
                        case KindRawWrite:
                            status = State.RawWrite(words);
                            data = new byte[0];
                            break;
                        case KindRawRead:
                            status = State.RawRead(words.Length > 0 ? (int)words[0] : 0, out data);
                            break;
                        case KindPresence:
                            status = 0;
                            data = new byte[0];
                            break;
                        default:
                            status = UnitState.StatusUnknownCommand;
                            data = new byte[0];
                            break;
                    }

                    byte[] answer = new byte[8 + data.Length];
                    BitConverter.GetBytes(status).CopyTo(answer, 0);
                    BitConverter.GetBytes(data.Length).CopyTo(answer, 4);
                    data.CopyTo(answer, 8);
                    stream.Write(answer, 0, answer.Length);
                }
            }
            catch (Exception)
            {
                // The link closed; the host opens a new one.
            }
            finally
            {
                lock (clients)
                {
                    clients.Remove(client);
                }
                client.Close();
            }
        }

        private static byte[] ReadExactly(Stream stream, int length)
        {
            byte[] data = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(data, read, length - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return data;
        }
    }
}
