// Stand-in for SQL Server, a database engine that these machines don't have. It speaks just
// enough TDS for SqlClient to log in and run a batch: PRELOGIN is answered with encryption not
// supported, LOGIN7 with LOGINACK, a packet-size ENVCHANGE and DONE; a batch
// RAISERROR('text', ...) gets an ERROR token of number 50000 carrying that text, any other
// batch or request a DONE. Nothing is stored and no query is run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Stubs.SqlServer
{
    public class TdsServer
    {
        private const byte PreLogin = 0x12;
        private const byte Login7 = 0x10;
        private const byte SqlBatch = 0x01;
        private const byte TabularResult = 0x04;
        private const int UserErrorNumber = 50000;

        private static readonly Regex RaisError = new Regex(@"RAISERROR\s*\(\s*N?'((?:[^']|'')*)'", RegexOptions.IgnoreCase);

        private readonly TcpListener listener;

        /// <summary>
        /// Listens on 127.0.0.1:port at once; port 0 takes a free port (see Port).
        /// </summary>
        public TdsServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // Stop closed the listener.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                Stream stream = client.GetStream();
                try
                {
                    byte type;
                    byte[] payload;
                    while (ReadMessage(stream, out type, out payload))
                    {
                        byte[] answer;
                        // Every LOGIN7 gets a LOGINACK here, whatever user and password it
                        // carries; SQL Server checks them and answers a failed login with an ERROR
                        // token and no LOGINACK.
                        if (type == PreLogin) answer = PreLoginAnswer();
                        else if (type == Login7) answer = LoginAnswer();
                        else if (type == SqlBatch) answer = BatchAnswer(payload);
                        else answer = Done(0);
                        WritePacket(stream, answer);
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        /// <summary>
        /// Reads the packets of one message: up to the one whose status has the end-of-message bit.
        /// </summary>
        private static bool ReadMessage(Stream stream, out byte type, out byte[] payload)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            payload = null;
            while (true)
            {
                byte[] header = new byte[8];
                if (!ReadExactly(stream, header)) return false;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] data = new byte[length - 8];
                if (!ReadExactly(stream, data)) return false;
                message.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            payload = message.ToArray();
            return true;
        }

        private static bool ReadExactly(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n == 0) return false;
                read += n;
            }
            return true;
        }

        /// <summary>
        /// Every answer goes out as one packet marked end-of-message, with SPID 0 and packet id 1,
        /// whatever its size; SQL Server splits longer answers at the negotiated packet size and
        /// puts the session id in the header.
        /// </summary>
        private static void WritePacket(Stream stream, byte[] payload)
        {
            int length = payload.Length + 8;
            byte[] packet = new byte[length];
            packet[0] = TabularResult;
            packet[1] = 0x01;
            packet[2] = (byte)(length >> 8);
            packet[3] = (byte)length;
            packet[6] = 1;
            Buffer.BlockCopy(payload, 0, packet, 8, payload.Length);
            stream.Write(packet, 0, packet.Length);
        }

        /// <summary>
        /// Option list (token, offset, length), 0xFF, then the options' data.
        /// </summary>
        private static byte[] PreLoginAnswer()
        {
            var options = new List<KeyValuePair<byte, byte[]>>
            {
                new KeyValuePair<byte, byte[]>(0x00, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), // VERSION
                new KeyValuePair<byte, byte[]>(0x01, new byte[] { 0x02 }),                   // ENCRYPTION: not supported
                new KeyValuePair<byte, byte[]>(0x02, new byte[] { 0 }),                      // INSTOPT
                new KeyValuePair<byte, byte[]>(0x03, new byte[4]),                           // THREADID
                new KeyValuePair<byte, byte[]>(0x04, new byte[] { 0 }),                      // MARS off
            };
            MemoryStream list = new MemoryStream();
            MemoryStream data = new MemoryStream();
            int offset = options.Count * 5 + 1;
            foreach (var option in options)
            {
                list.WriteByte(option.Key);
                WriteBE16(list, offset + (int)data.Length);
                WriteBE16(list, option.Value.Length);
                data.Write(option.Value, 0, option.Value.Length);
            }
            list.WriteByte(0xFF);
            data.WriteTo(list);
            return list.ToArray();
        }

        private static byte[] LoginAnswer()
        {
            MemoryStream tokens = new MemoryStream();

            MemoryStream ack = new MemoryStream();
            ack.WriteByte(1);                                  // interface
            ack.Write(new byte[] { 0x74, 0, 0, 0x04 }, 0, 4);  // TDS 7.4
            WriteBVarChar(ack, "SqlServerStandIn");
            ack.Write(new byte[] { 15, 0, 0, 0 }, 0, 4);       // program version
            WriteToken(tokens, 0xAD, ack.ToArray());

            MemoryStream env = new MemoryStream();
            env.WriteByte(4);                                  // packet size
            WriteBVarChar(env, "4096");
            WriteBVarChar(env, "4096");
            WriteToken(tokens, 0xE3, env.ToArray());

            byte[] done = Done(0);
            tokens.Write(done, 0, done.Length);
            return tokens.ToArray();
        }

        /// <summary>
        /// The payload is ALL_HEADERS (its first LE32 is its own length), then the SQL text.
        /// </summary>
        private static byte[] BatchAnswer(byte[] payload)
        {
            int headersLength = BitConverter.ToInt32(payload, 0);
            string sql = Encoding.Unicode.GetString(payload, headersLength, payload.Length - headersLength);
            Match match = RaisError.Match(sql);
            if (!match.Success) return Done(0);

            string text = match.Groups[1].Value.Replace("''", "'");
            MemoryStream error = new MemoryStream();
            WriteLE32(error, UserErrorNumber);
            // State 1 and class 16 are fixed here, whatever severity and state the RAISERROR call
            // names; SQL Server reports the ones given in the call, and it also reports the real
            // line number rather than 1.
            error.WriteByte(1);                                // state
            error.WriteByte(16);                               // class: user error
            WriteLE16(error, text.Length);
            byte[] chars = Encoding.Unicode.GetBytes(text);
            error.Write(chars, 0, chars.Length);
            WriteBVarChar(error, "SqlServerStandIn");
            WriteBVarChar(error, "");
            WriteLE32(error, 1);                               // line number

            MemoryStream tokens = new MemoryStream();
            WriteToken(tokens, 0xAA, error.ToArray());
            byte[] done = Done(0x0002);                        // DONE_ERROR
            tokens.Write(done, 0, done.Length);
            return tokens.ToArray();
        }

        private static byte[] Done(int status)
        {
            MemoryStream done = new MemoryStream();
            done.WriteByte(0xFD);
            WriteLE16(done, status);
            WriteLE16(done, 0);                                // current command
            done.Write(new byte[8], 0, 8);                     // row count
            return done.ToArray();
        }

        private static void WriteToken(Stream stream, byte token, byte[] data)
        {
            stream.WriteByte(token);
            WriteLE16(stream, data.Length);
            stream.Write(data, 0, data.Length);
        }

        private static void WriteBVarChar(Stream stream, string text)
        {
            stream.WriteByte((byte)text.Length);
            byte[] chars = Encoding.Unicode.GetBytes(text);
            stream.Write(chars, 0, chars.Length);
        }

        private static void WriteBE16(Stream stream, int value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        private static void WriteLE16(Stream stream, int value)
        {
            stream.WriteByte((byte)value);
            stream.WriteByte((byte)(value >> 8));
        }

        private static void WriteLE32(Stream stream, int value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 4);
        }
    }
}
