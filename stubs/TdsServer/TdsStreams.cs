// The TDS stand-in's token writer and RPC parameter reader (see TdsServer.cs).
using System;
using System.IO;
using System.Text;
using MySqlConnector;

namespace TdsServer
{
    public class TdsWriter
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        readonly MemoryStream data = new MemoryStream();

        public byte[] ToArray() { return data.ToArray(); }
        public void Byte(byte value) { data.WriteByte(value); }
        public void Bytes(byte[] value) { data.Write(value, 0, value.Length); }
        public void UInt16(int value) { Bytes(BitConverter.GetBytes((ushort)value)); }
        public void UInt16BE(ushort value) { Byte((byte)(value >> 8)); Byte((byte)value); }
        public void Int32(int value) { Bytes(BitConverter.GetBytes(value)); }
        public void Int64(long value) { Bytes(BitConverter.GetBytes(value)); }

        public void BVarchar(string value)
        {
            Byte((byte)value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        public void UsVarchar(string value)
        {
            UInt16(value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UInt16(3 + 2 * (newValue.Length + oldValue.Length));
            Byte(type);
            BVarchar(newValue);
            BVarchar(oldValue);
        }

        public void EnvChangeCollation()
        {
            Byte(0xE3);
            UInt16(3 + Collation.Length);
            Byte(7);
            Byte((byte)Collation.Length);
            Bytes(Collation);
            Byte(0);
        }

        public void LoginAck(uint tdsVersion)
        {
            const string program = "Microsoft SQL Server";
            Byte(0xAD);
            UInt16(1 + 4 + 1 + 2 * program.Length + 4);
            Byte(1);
            Bytes(new[] { (byte)(tdsVersion >> 24), (byte)(tdsVersion >> 16), (byte)(tdsVersion >> 8), (byte)tdsVersion });
            BVarchar(program);
            Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void Done(byte token, ushort status, ushort command, long rows)
        {
            Byte(token);
            UInt16(status);
            UInt16(command);
            Int64(rows);
        }

        public void Error(int number, string message)
        {
            const string server = "TdsServer";
            Byte(0xAA);
            UInt16(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4);
            Int32(number);
            Byte(1);
            Byte(16);
            UsVarchar(message);
            BVarchar(server);
            BVarchar("");
            Int32(1);
        }

        // Whole numbers as INTN, floating point as FLTN, dates as DATETIMN, bytes as VARBINARY(MAX),
        // and the rest as NVARCHAR(MAX).
        static byte TypeOf(Type type)
        {
            if (type == typeof(long) || type == typeof(ulong) || type == typeof(uint)) return 8;
            if (type == typeof(int) || type == typeof(short) || type == typeof(ushort) || type == typeof(sbyte) || type == typeof(byte)) return 4;
            if (type == typeof(bool)) return 1;
            if (type == typeof(double) || type == typeof(float)) return 0x6D;
            if (type == typeof(DateTime)) return 0x6F;
            if (type == typeof(byte[])) return 0xA5;
            // Decimal, TIME and other types not listed above arrive at the client as NVARCHAR(MAX)
            // text, where SQL Server would send them in their own TDS types.
            return 0xE7;
        }

        public void ColumnMetadata(MySqlDataReader reader)
        {
            Byte(0x81);
            UInt16(reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                Int32(0);
                // Every column is flagged nullable whatever MariaDB allows, unlike SQL Server,
                // which reports each column's own nullability.
                UInt16(0x0001);
                byte type = TypeOf(reader.GetFieldType(i));
                switch (type)
                {
                    case 8: case 4: Byte(0x26); Byte(type); break;
                    case 1: Byte(0x68); Byte(1); break;
                    case 0x6D: case 0x6F: Byte(type); Byte(8); break;
                    case 0xA5: Byte(0xA5); UInt16(0xFFFF); break;
                    default: Byte(0xE7); UInt16(0xFFFF); Bytes(Collation); break;
                }
                BVarchar(reader.GetName(i));
            }
        }

        public void Row(MySqlDataReader reader)
        {
            Byte(0xD1);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                byte type = TypeOf(reader.GetFieldType(i));
                object value = reader.GetValue(i);
                if (value is DBNull)
                {
                    if (type == 0xE7 || type == 0xA5)
                        Int64(-1);
                    else
                        Byte(0);
                    continue;
                }
                switch (type)
                {
                    case 8: Byte(8); Int64(Convert.ToInt64(value)); break;
                    case 4: Byte(4); Int32(Convert.ToInt32(value)); break;
                    case 1: Byte(1); Byte((bool)value ? (byte)1 : (byte)0); break;
                    case 0x6D: Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value))); break;
                    case 0x6F:
                        DateTime date = (DateTime)value;
                        Byte(8);
                        Int32((int)(date.Date - new DateTime(1900, 1, 1)).TotalDays);
                        Int32((int)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                        break;
                    case 0xA5: Plp((byte[])value); break;
                    default: Plp(Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture))); break;
                }
            }
        }

        // A partially length-prefixed value: its length, one chunk, and the terminator.
        void Plp(byte[] bytes)
        {
            Int64(bytes.Length);
            if (bytes.Length > 0)
            {
                Int32(bytes.Length);
                Bytes(bytes);
            }
            Int32(0);
        }
    }

    public class TdsReader
    {
        readonly byte[] data;
        int position;

        public TdsReader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public bool AtEnd { get { return position >= data.Length; } }
        public byte Peek() { return data[position]; }
        public byte Byte() { return data[position++]; }
        public ushort UInt16() { position += 2; return BitConverter.ToUInt16(data, position - 2); }

        byte[] Take(int count)
        {
            byte[] bytes = new byte[count];
            Buffer.BlockCopy(data, position, bytes, 0, count);
            position += count;
            return bytes;
        }

        public string Unicode(int characters)
        {
            return Encoding.Unicode.GetString(Take(characters * 2));
        }

        // A variable-length value: PLP when its maximum length is 0xFFFF, else a 2-byte length; null as DBNull.
        object VarBytes(ushort maxLength)
        {
            if (maxLength != 0xFFFF)
            {
                ushort length = UInt16();
                return length == 0xFFFF ? null : Take(length);
            }
            ulong total = BitConverter.ToUInt64(Take(8), 0);
            if (total == ulong.MaxValue)
                return null;
            MemoryStream bytes = new MemoryStream();
            for (int chunk = BitConverter.ToInt32(Take(4), 0); chunk > 0; chunk = BitConverter.ToInt32(Take(4), 0))
                bytes.Write(Take(chunk), 0, chunk);
            return bytes.ToArray();
        }

        // TYPE_INFO then the value, as the .NET value MySqlConnector binds.
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                    {
                        ushort maxLength = UInt16();
                        Take(5);
                        byte[] bytes = (byte[])VarBytes(maxLength);
                        if (bytes == null) return DBNull.Value;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(1252).GetString(bytes);
                    }
                case 0xA5: case 0xAD:
                    return VarBytes(UInt16()) ?? DBNull.Value;
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24:
                    {
                        Byte();
                        byte length = Byte();
                        if (length == 0) return DBNull.Value;
                        byte[] bytes = Take(length);
                        if (type == 0x68) return bytes[0] != 0;
                        if (type == 0x24) return new Guid(bytes);
                        if (type == 0x6D) return length == 4 ? BitConverter.ToSingle(bytes, 0) : BitConverter.ToDouble(bytes, 0);
                        if (type == 0x6F)
                            return length == 4
                                ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(bytes, 0)).AddMinutes(BitConverter.ToUInt16(bytes, 2))
                                : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(bytes, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(bytes, 4) / 0.3));
                        switch (length)
                        {
                            case 1: return bytes[0];
                            case 2: return BitConverter.ToInt16(bytes, 0);
                            case 4: return BitConverter.ToInt32(bytes, 0);
                            default: return BitConverter.ToInt64(bytes, 0);
                        }
                    }
                case 0x6A: case 0x6C:
                    {
                        Byte();
                        Byte();
                        byte scale = Byte();
                        byte length = Byte();
                        if (length == 0) return DBNull.Value;
                        bool positive = Byte() == 1;
                        byte[] magnitude = Take(length - 1);
                        decimal value = 0;
                        for (int i = magnitude.Length - 1; i >= 0; i--)
                            value = value * 256 + magnitude[i];
                        for (int i = 0; i < scale; i++)
                            value /= 10;
                        return positive ? value : -value;
                    }
                // Any other parameter type ends the RPC with NotSupportedException, which Run
                // answers with error 50000, where SQL Server would take the parameter.
                default:
                    throw new NotSupportedException("TDS parameter type 0x" + type.ToString("X2") + " is not supported");
            }
        }
    }
}
