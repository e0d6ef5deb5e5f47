// Stand-in for SQL Server, which can't be had here: a small TDS server for System.Data.SqlClient.
// It listens on 127.0.0.1 (port 1433, or the setting TDS_PORT), answers PRELOGIN (encryption not supported)
// and LOGIN7 (whose database, user and password open a MySqlConnector connection to MariaDB on
// TDS_MYSQL_HOST, default localhost), and hands each SQL batch and each RPC sp_executesql, with its typed
// parameters, on to MariaDB, sending back its rows, row counts and errors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MySqlConnector;

namespace TdsServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("TDS_PORT");
            TcpListener listener = new TcpListener(IPAddress.Loopback, string.IsNullOrEmpty(port) ? 1433 : int.Parse(port));
            listener.Start();
            Console.WriteLine("TDS stand-in listening on " + listener.LocalEndpoint);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client).Run()) { IsBackground = true }.Start();
            }
        }
    }

    // One client connection: reads its messages and answers each one.
    public class TdsSession
    {
        const byte SqlBatch = 0x01, Rpc = 0x03, TabularResult = 0x04, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;

        readonly TcpClient client;
        readonly NetworkStream stream;
        MySqlConnection connection;
        int packetSize = 4096;

        public TdsSession(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while (ReadMessage(out type, out message))
                {
                    TdsWriter reply = new TdsWriter();
                    try
                    {
                        switch (type)
                        {
                            case PreLogin: AnswerPreLogin(reply); break;
                            case Login7: AnswerLogin(message, reply); break;
                            case SqlBatch: Execute(Encoding.Unicode.GetString(message, SkipHeaders(message), message.Length - SkipHeaders(message)), new List<MySqlParameter>(), reply, false); break;
                            case Rpc: AnswerRpc(message, reply); break;
                            // An attention only gets its acknowledging DONE: each message is
                            // answered in full before the next is read, so there is no running
                            // batch to cut short, as SQL Server would.
                            case Attention: reply.Done(0xFD, DoneAttention, 0, 0); break;
                            // Other message types, such as the transaction manager requests
                            // SqlClient sends for BeginTransaction, end here with error 50000,
                            // where SQL Server serves them.
                            default: throw new NotSupportedException("TDS message type " + type + " is not supported");
                        }
                    }
                    catch (Exception exception) when (!(exception is IOException))
                    {
                        reply = new TdsWriter();
                        reply.Error(50000, exception.Message);
                        reply.Done(0xFD, DoneError, 0, 0);
                    }
                    Send(reply.ToArray());
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (connection != null)
                    connection.Dispose();
                client.Close();
            }
        }

        // A message is one or more packets: an 8-byte header (type, status, big-endian length, ...) then data.
        bool ReadMessage(out byte type, out byte[] message)
        {
            MemoryStream data = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            message = null;
            while (true)
            {
                if (!ReadExactly(header, 8))
                    return false;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadExactly(body, body.Length))
                    return false;
                data.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    break;
            }
            message = data.ToArray();
            return true;
        }

        bool ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }

        void Send(byte[] data)
        {
            int chunk = packetSize - 8, offset = 0;
            do
            {
                int length = Math.Min(chunk, data.Length - offset);
                byte[] packet = new byte[length + 8];
                packet[0] = TabularResult;
                packet[1] = (byte)(offset + length >= data.Length ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = 1;
                Buffer.BlockCopy(data, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < data.Length);
        }

        // PRELOGIN: version, encryption not supported, no instance, no thread id, no MARS.
        void AnswerPreLogin(TdsWriter reply)
        {
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (byte i = 0; i < options.Length; i++)
            {
                reply.Byte(i); // the option token is its place in that list
                reply.UInt16BE((ushort)offset);
                reply.UInt16BE((ushort)options[i].Length);
                offset += options[i].Length;
            }
            reply.Byte(0xFF);
            foreach (byte[] option in options)
                reply.Bytes(option);
        }

        // LOGIN7: the user, password and database open the connection to MariaDB.
        void AnswerLogin(byte[] login, TdsWriter reply)
        {
            uint tdsVersion = BitConverter.ToUInt32(login, 4);
            packetSize = Math.Max(512, BitConverter.ToInt32(login, 8));
            string user = LoginString(login, 40);
            string password = LoginPassword(login, 44);
            string database = LoginString(login, 68);
            bool extensions = (login[27] & 0x10) != 0;
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = Environment.GetEnvironmentVariable("TDS_MYSQL_HOST") ?? "localhost";
            builder.UserID = user;
            builder.Password = password;
            builder.Database = database;
            try
            {
                connection = new MySqlConnection(builder.ConnectionString);
                connection.Open();
            }
            catch (MySqlException exception)
            {
                reply.Error(18456, "Login failed for user '" + user + "'. " + exception.Message);
                reply.Done(0xFD, DoneError, 0, 0);
                return;
            }
            reply.EnvChange(1, database, "");
            reply.EnvChangeCollation();
            reply.EnvChange(4, packetSize.ToString(), "4096");
            reply.LoginAck(tdsVersion);
            if (extensions)
            {
                reply.Byte(0xAE);
                reply.Byte(0xFF);
            }
            reply.Done(0xFD, 0, 0, 0);
        }

        static string LoginString(byte[] login, int at)
        {
            int offset = BitConverter.ToUInt16(login, at), length = BitConverter.ToUInt16(login, at + 2);
            return Encoding.Unicode.GetString(login, offset, length * 2);
        }

        // The password's bytes have their nibbles swapped and are XORed with 0xA5.
        static string LoginPassword(byte[] login, int at)
        {
            int offset = BitConverter.ToUInt16(login, at), length = BitConverter.ToUInt16(login, at + 2);
            byte[] bytes = new byte[length * 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                byte b = (byte)(login[offset + i] ^ 0xA5);
                bytes[i] = (byte)((b << 4) | (b >> 4));
            }
            return Encoding.Unicode.GetString(bytes);
        }

        // ALL_HEADERS: a total length, then the headers it covers.
        static int SkipHeaders(byte[] message)
        {
            return message.Length >= 4 ? BitConverter.ToInt32(message, 0) : 0;
        }

        // RPC sp_executesql: @stmt, @params (their declaration), then the parameters themselves.
        void AnswerRpc(byte[] message, TdsWriter reply)
        {
            TdsReader reader = new TdsReader(message, SkipHeaders(message));
            ushort nameLength = reader.UInt16();
            string procedure = nameLength == 0xFFFF ? (reader.UInt16() == 10 ? "sp_executesql" : "?") : reader.Unicode(nameLength);
            reader.UInt16();
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            while (!reader.AtEnd && reader.Peek() != 0x80 && reader.Peek() != 0xFF)
            {
                string name = reader.Unicode(reader.Byte());
                reader.Byte();
                parameters.Add(new MySqlParameter(name, reader.TypedValue()));
            }
            // Only sp_executesql, named or given by its procedure id, is run; any other procedure
            // gets error 2812 as if it did not exist, though SQL Server would run it.
            if (procedure != "sp_executesql" || parameters.Count == 0)
            {
                reply.Error(2812, "Could not find stored procedure '" + procedure + "'.");
                reply.Done(0xFE, DoneError, 0, 0);
                return;
            }
            string text = (string)parameters[0].Value;
            parameters.RemoveRange(0, Math.Min(2, parameters.Count));
            Execute(text, parameters, reply, true);
        }

        // Runs the statements on MariaDB and writes each result set, each row count, or the error.
        void Execute(string text, List<MySqlParameter> parameters, TdsWriter reply, bool inProcedure)
        {
            byte done = inProcedure ? (byte)0xFF : (byte)0xFD, final = inProcedure ? (byte)0xFE : (byte)0xFD;
            try
            {
                // The text goes to MariaDB unchanged, so T-SQL that MariaDB lacks, such as TOP or
                // bracketed names, fails here where SQL Server would run it.
                using (MySqlCommand command = new MySqlCommand(text, connection))
                {
                    command.Parameters.AddRange(parameters.ToArray());
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount > 0)
                            {
                                reply.ColumnMetadata(reader);
                                long rows = 0;
                                while (reader.Read())
                                {
                                    reply.Row(reader);
                                    rows++;
                                }
                                reply.Done(done, DoneCount | DoneMore, 0xC1, rows);
                            }
                        } while (reader.NextResult());
                        // The statements' affected rows reach the client as one DONE, taken from
                        // the reader's RecordsAffected after every result set, where SQL Server
                        // sends a DONE after each statement.
                        if (reader.RecordsAffected >= 0)
                            reply.Done(done, DoneCount | DoneMore, 0xC3, reader.RecordsAffected);
                    }
                }
                if (inProcedure)
                {
                    reply.Byte(0x79);
                    reply.Int32(0);
                }
                reply.Done(final, 0, 0, 0);
            }
            catch (MySqlException exception)
            {
                // MariaDB errors go out as 50000 plus MariaDB's own error number, not as the SQL
                // Server error numbers a client might test for.
                reply.Error(50000 + exception.Number, exception.Message);
                reply.Done(final, DoneError, 0, 0);
            }
        }
    }
}
