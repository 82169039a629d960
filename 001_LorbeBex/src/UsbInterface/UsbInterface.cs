using System;
using System.IO;
using System.Net.Sockets;

namespace LorbeBex.UsbInterface
{
    #region Documentation Tags
    /// <summary>
    /// The command and reply word buffers shared by every device message class, and the link
    /// that carries them to the locator unit. The unit is reached over a loopback TCP socket
    /// (127.0.0.1, port from the CatUnitPort setting) in place of the USB driver.
    /// </summary>
    /// <remarks>
    /// Each exchange is one request and one reply, little-endian:
    /// request = kind, word count, words; reply = status, byte count, bytes.
    /// Kinds: 1 command (reply words back), 2 raw write (the unit queues 512-byte sectors),
    /// 3 raw read (the next queued bytes), 4 presence check.
    /// </remarks>
    #endregion
    public static class UsbInterface
    {
        #region Constants
        private const int MessageBufferSize = 1024;
        private const string UnitHost = "127.0.0.1";
        private const int CommandTimeoutMs = 10000;

        private const uint KindCommand = 1;
        private const uint KindRawWrite = 2;
        private const uint KindRawRead = 3;
        private const uint KindPresence = 4;

        /// <summary>No unit answers on the port.</summary>
        private const int ErrorNotConnected = -1;
        /// <summary>The link broke during an exchange.</summary>
        private const int ErrorTransfer = -2;
        /// <summary>The unit did not answer in time.</summary>
        private const int ErrorTimeout = -3;
        #endregion

        #region Fields
        private static readonly uint[] commandMessage = new uint[MessageBufferSize];
        private static readonly uint[] responseMessage = new uint[MessageBufferSize];
        private static readonly object linkLock = new object();
        private static TcpClient client;
        private static NetworkStream stream;
        private static int port;
        #endregion

        #region Set-up
        /// <summary>
        /// Reads the unit port from the settings; called once when the USB watcher starts.
        /// </summary>
        public static void New()
        {
            lock (linkLock)
            {
                Close();
                port = 0;
            }
        }

        /// <summary>
        /// Opens the link to the unit. Returns 0 when the unit answers, a negative code otherwise;
        /// never throws.
        /// </summary>
        public static int Initialise()
        {
            lock (linkLock)
            {
                try
                {
                    Close();
                    Open();
                    return 0;
                }
                catch (Exception)
                {
                    Close();
                    return ErrorNotConnected;
                }
            }
        }
        #endregion

        #region Message buffers
        public static void ResetMessageBuffers()
        {
            Array.Clear(commandMessage, 0, commandMessage.Length);
            Array.Clear(responseMessage, 0, responseMessage.Length);
        }

        public static void InitCommandMessage()
        {
            Array.Clear(commandMessage, 0, commandMessage.Length);
        }

        public static void InitResponseMessage()
        {
            Array.Clear(responseMessage, 0, responseMessage.Length);
        }

        public static void SetCommandMessage(int index, uint value)
        {
            commandMessage[index] = value;
        }

        public static uint GetCommandMessage(int index)
        {
            return commandMessage[index];
        }

        /// <summary>
        /// A reply word; 0 for a word the unit did not send.
        /// </summary>
        public static uint GetResponseMessage(int index)
        {
            return (index >= 0 && index < responseMessage.Length) ? responseMessage[index] : 0;
        }
        #endregion

        #region Exchanges
        /// <summary>
        /// Sends command words 0 to c0-1 and fills the reply buffer with the words the unit
        /// answers. Returns the unit's status (0 = done), or a negative code for a link failure.
        /// </summary>
        public static int SendCommand()
        {
            int count = Math.Max(3, Math.Min((int)commandMessage[0], MessageBufferSize));
            byte[] reply;
            int status = Exchange(KindCommand, commandMessage, count, out reply);
            if (status < 0 && reply == null)
            {
                return status;
            }
            Array.Clear(responseMessage, 0, responseMessage.Length);
            int words = Math.Min(reply.Length / 4, MessageBufferSize);
            for (int i = 0; i < words; i++)
            {
                responseMessage[i] = BitConverter.ToUInt32(reply, i * 4);
            }
            return status;
        }

        /// <summary>
        /// Sends command words 0 to c0 (the word at index c0 is the sender's checksum) without a
        /// framed reply; the unit then streams raw 512-byte sectors. 0 = sent.
        /// </summary>
        public static int WriteMessage()
        {
            int count = Math.Max(3, Math.Min((int)commandMessage[0] + 1, MessageBufferSize));
            byte[] reply;
            return Exchange(KindRawWrite, commandMessage, count, out reply);
        }

        /// <summary>
        /// Fills buffer with the next count bytes of the unit's stream. 0 = read; non-zero on
        /// timeout, a short stream or a link failure.
        /// </summary>
        public static int ReadBytes(ref byte[] buffer, uint count, int timeoutMs)
        {
            byte[] reply;
            int status = Exchange(KindRawRead, new uint[] { count }, 1, out reply, timeoutMs);
            if (status != 0)
            {
                return status;
            }
            if (reply == null || reply.Length < count)
            {
                return ErrorTransfer;
            }
            if (buffer == null || buffer.Length < count)
            {
                buffer = new byte[count];
            }
            Array.Copy(reply, buffer, (int)count);
            return 0;
        }

        /// <summary>
        /// Readable text for a failed exchange result.
        /// </summary>
        public static string USBError(int code)
        {
            switch (code)
            {
                case 0:
                    return "No error";
                case ErrorNotConnected:
                    return "USB error " + code + ": no unit connected";
                case ErrorTransfer:
                    return "USB error " + code + ": transfer failed";
                case ErrorTimeout:
                    return "USB error " + code + ": the unit did not answer in time";
                default:
                    return "USB error " + code + ": the unit answered with status " + code;
            }
        }

        /// <summary>
        /// True while a unit answers on the port. Uses its own connection, so it never disturbs
        /// a job's exchange.
        /// </summary>
        internal static bool UnitAnswers()
        {
            try
            {
                using (TcpClient probe = Connect(1000))
                {
                    NetworkStream probeStream = probe.GetStream();
                    WriteRequest(probeStream, KindPresence, new uint[0], 0);
                    byte[] data;
                    return ReadReply(probeStream, out data) == 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region Link
        private static int Exchange(uint kind, uint[] words, int count, out byte[] reply, int timeoutMs = CommandTimeoutMs)
        {
            reply = null;
            lock (linkLock)
            {
                // A link kept from an earlier exchange may have been closed by the unit (unplugged
                // and plugged again); one fresh attempt follows when nothing came back.
                for (int attempt = 0; attempt < 2; attempt++)
                {
                    bool reused = stream != null;
                    try
                    {
                        if (stream == null)
                        {
                            Open();
                        }
                        stream.ReadTimeout = timeoutMs;
                        WriteRequest(stream, kind, words, count);
                        return ReadReply(stream, out reply);
                    }
                    catch (EndOfStreamException)
                    {
                        Close();
                        if (!reused)
                        {
                            return ErrorTransfer;
                        }
                    }
                    catch (IOException ex)
                    {
                        Close();
                        SocketException socketError = ex.InnerException as SocketException;
                        if (socketError != null && socketError.SocketErrorCode == SocketError.TimedOut)
                        {
                            return ErrorTimeout;
                        }
                        if (!reused)
                        {
                            return ErrorTransfer;
                        }
                    }
                    catch (Exception)
                    {
                        Close();
                        return ErrorNotConnected;
                    }
                }
                return ErrorTransfer;
            }
        }

        private static TcpClient Connect(int timeoutMs)
        {
            if (port == 0)
            {
                port = LorbeBex.Properties.Settings.Default.CatUnitPort;
            }
            TcpClient tcp = new TcpClient();
            try
            {
                IAsyncResult pending = tcp.BeginConnect(UnitHost, port, null, null);
                if (!pending.AsyncWaitHandle.WaitOne(timeoutMs))
                {
                    throw new SocketException((int)SocketError.TimedOut);
                }
                tcp.EndConnect(pending);
                tcp.NoDelay = true;
                tcp.ReceiveTimeout = timeoutMs;
                tcp.SendTimeout = timeoutMs;
                return tcp;
            }
            catch
            {
                tcp.Close();
                throw;
            }
        }

        private static void Open()
        {
            client = Connect(CommandTimeoutMs);
            stream = client.GetStream();
        }

        private static void Close()
        {
            if (client != null)
            {
                try { client.Close(); } catch (Exception) { }
            }
            client = null;
            stream = null;
        }

        private static void WriteRequest(Stream link, uint kind, uint[] words, int count)
        {
            byte[] data = new byte[8 + 4 * count];
            BitConverter.GetBytes(kind).CopyTo(data, 0);
            BitConverter.GetBytes((uint)count).CopyTo(data, 4);
            for (int i = 0; i < count; i++)
            {
                BitConverter.GetBytes(words[i]).CopyTo(data, 8 + 4 * i);
            }
            link.Write(data, 0, data.Length);
            link.Flush();
        }

        private static int ReadReply(Stream link, out byte[] data)
        {
            byte[] header = ReadExactly(link, 8);
            int status = BitConverter.ToInt32(header, 0);
            int length = BitConverter.ToInt32(header, 4);
            data = ReadExactly(link, length);
            return status;
        }

        private static byte[] ReadExactly(Stream link, int length)
        {
            byte[] data = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = link.Read(data, read, length - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return data;
        }
        #endregion
    }
}
