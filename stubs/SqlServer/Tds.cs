// Stand-in for SQL Server: the TDS 7.4 wire format, as far as Mono's System.Data.SqlClient uses it.
// Packets and messages, the reader and writer of tokens, and the data types of parameters and columns.
using System;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>Packet types and tokens of TDS.</summary>
    static class Tds
    {
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, Login7 = 0x10, TransactionManager = 14, PreLogin = 0x12;
        public const byte ColMetadata = 0x81, Row = 0xD1, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        public const byte ReturnStatus = 0x79, ReturnValue = 0xAC, Error = 0xAA, LoginAck = 0xAD, EnvChange = 0xE3;
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        public const ushort CmdSelect = 0xC1;
        /// <summary>Chinese_PRC_CI_AS: LCID 2052 (code page 936), case-insensitive.</summary>
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    }

    /// <summary>Reads and writes whole TDS messages, split into packets of the agreed size.</summary>
    sealed class TdsStream
    {
        readonly Stream m_Stream;
        public int PacketSize = 4096;

        public TdsStream(Stream stream)
        {
            m_Stream = stream;
        }

        /// <summary>Reads packets up to the end of a message; null when the client has gone.</summary>
        public byte[] Read(out byte type, out byte status)
        {
            var data = new MemoryStream();
            var header = new byte[8];
            type = 0;
            status = 0;
            while (true)
            {
                if (!ReadFully(header, 8))
                {
                    return null;
                }
                type = header[0];
                status |= header[1];
                int length = (header[2] << 8) | header[3];
                var body = new byte[length - 8];
                if (!ReadFully(body, body.Length))
                {
                    return null;
                }
                data.Write(body, 0, body.Length);
                if ((header[1] & 1) != 0)
                {
                    return data.ToArray();
                }
            }
        }

        public void Write(byte type, byte[] data)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + size >= data.Length;
                var packet = new byte[size + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                // The SPID and window bytes of the header stay zero. SQL Server puts the session's
                // process id in the SPID field of its replies.
                packet[6] = id++;
                Buffer.BlockCopy(data, offset, packet, 8, size);
                m_Stream.Write(packet, 0, packet.Length);
                offset += size;
            }
            while (offset < data.Length);
            m_Stream.Flush();
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = m_Stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }
    }

    /// <summary>Little-endian reader over the body of a message.</summary>
    sealed class TdsReader
    {
        readonly byte[] m_Data;
        public int Position;

        public TdsReader(byte[] data)
        {
            m_Data = data;
        }

        public bool AtEnd { get { return Position >= m_Data.Length; } }
        public int Remaining { get { return m_Data.Length - Position; } }
        public byte Peek() { return m_Data[Position]; }
        public byte Byte() { return m_Data[Position++]; }
        public ushort UInt16() { Position += 2; return BitConverter.ToUInt16(m_Data, Position - 2); }
        public int Int32() { Position += 4; return BitConverter.ToInt32(m_Data, Position - 4); }
        public long Int64() { Position += 8; return BitConverter.ToInt64(m_Data, Position - 8); }

        public byte[] Bytes(int count)
        {
            var result = new byte[count];
            Buffer.BlockCopy(m_Data, Position, result, 0, count);
            Position += count;
            return result;
        }

        public string Unicode(int chars)
        {
            string s = Encoding.Unicode.GetString(m_Data, Position, chars * 2);
            Position += chars * 2;
            return s;
        }

        public string BVarChar() { return Unicode(Byte()); }

        /// <summary>Skips ALL_HEADERS at the start of a batch, RPC or transaction request.</summary>
        public void SkipAllHeaders()
        {
            // The transaction descriptor inside ALL_HEADERS is skipped with the rest, so it does
            // not tie a request to a transaction as it does in SQL Server.
            int total = BitConverter.ToInt32(m_Data, Position);
            Position += total;
        }
    }

    /// <summary>Writes tokens of a reply.</summary>
    sealed class TdsWriter
    {
        readonly MemoryStream m_Data = new MemoryStream();

        public byte[] ToArray() { return m_Data.ToArray(); }
        public long Length { get { return m_Data.Length; } }
        public void Byte(int b) { m_Data.WriteByte((byte)b); }
        public void Bytes(byte[] b) { m_Data.Write(b, 0, b.Length); }
        public void UInt16(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int32(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Int64(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void Unicode(string s) { Bytes(Encoding.Unicode.GetBytes(s)); }
        public void BVarChar(string s) { Byte(s.Length); Unicode(s); }
        public void UsVarChar(string s) { UInt16(s.Length); Unicode(s); }

        /// <summary>A token with a two-byte length before its body.</summary>
        public void Sized(byte token, Action<TdsWriter> body)
        {
            var inner = new TdsWriter();
            body(inner);
            Byte(token);
            UInt16((int)inner.Length);
            Bytes(inner.ToArray());
        }

        public void Done(byte token, ushort status, ushort command, long count)
        {
            Byte(token);
            UInt16(status);
            UInt16(command);
            Int64(count);
        }

        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            Sized(Tds.EnvChange, w =>
            {
                w.Byte(type);
                w.Byte(newValue.Length);
                w.Bytes(newValue);
                w.Byte(oldValue.Length);
                w.Bytes(oldValue);
            });
        }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            Sized(Tds.EnvChange, w =>
            {
                w.Byte(type);
                w.BVarChar(newValue);
                w.BVarChar(oldValue);
            });
        }

        public void Error(int number, int state, int severity, string message, string procedure, int line)
        {
            Sized(Tds.Error, w =>
            {
                w.Int32(number);
                w.Byte(state);
                w.Byte(severity);
                w.UsVarChar(message.Length > 4000 ? message.Substring(0, 4000) : message);
                // A fixed server name is sent, where SQL Server sends the name of its instance.
                w.BVarChar("DRADEZO");
                w.BVarChar(procedure ?? "");
                w.Int32(line);
            });
        }
    }

    /// <summary>A TDS data type (TYPE_INFO) and the reading and writing of its values.</summary>
    sealed class TdsType
    {
        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DateTimeN = 0x6F, DecimalN = 0x6A, NumericN = 0x6C;
        public const byte GuidN = 0x24, NVarChar = 0xE7, NChar = 0xEF, VarChar = 0xA7, Char = 0xAF, VarBinary = 0xA5, Binary = 0xAD;
        public const byte NText = 0x63, Text = 0x23, Image = 0x22, DateN = 0x28, DateTime2N = 0x2A;
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        static readonly Encoding Ansi;

        public byte Code;
        public int MaxLength;
        public byte Precision, Scale;

        static TdsType()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Ansi = Encoding.GetEncoding(936);
        }

        public TdsType(byte code, int maxLength, byte precision = 0, byte scale = 0)
        {
            Code = code;
            MaxLength = maxLength;
            Precision = precision;
            Scale = scale;
        }

        bool IsPlp { get { return MaxLength == 0xFFFF && (Code == NVarChar || Code == VarChar || Code == VarBinary); } }
        bool IsString { get { return Code == NVarChar || Code == NChar || Code == VarChar || Code == Char || Code == NText || Code == Text; } }
        bool IsUnicode { get { return Code == NVarChar || Code == NChar || Code == NText; } }

        public static TdsType Read(TdsReader r)
        {
            byte code = r.Byte();
            switch (code)
            {
                case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case GuidN:
                    return new TdsType(code, r.Byte());
                case DecimalN: case NumericN:
                    return new TdsType(code, r.Byte(), r.Byte(), r.Byte());
                case NVarChar: case NChar: case VarChar: case Char:
                    var s = new TdsType(code, r.UInt16());
                    // The collation the client sends with a string type is skipped. Varchar values
                    // are then read in code page 936 whatever it says, where SQL Server uses that
                    // collation.
                    r.Bytes(5);
                    return s;
                case VarBinary: case Binary:
                    return new TdsType(code, r.UInt16());
                case NText: case Text:
                    var t = new TdsType(code, r.Int32());
                    r.Bytes(5);
                    return t;
                case Image:
                    return new TdsType(code, r.Int32());
                case DateN:
                    return new TdsType(code, 3);
                case DateTime2N:
                    return new TdsType(code, 8, 0, r.Byte());
                default:
                    // Other types, such as time, datetimeoffset, xml or sql_variant, throw here.
                    // SQL Server accepts them.
                    throw new NotSupportedException("TDS type 0x" + code.ToString("X2"));
            }
        }

        public void Write(TdsWriter w)
        {
            w.Byte(Code);
            switch (Code)
            {
                case DecimalN: case NumericN:
                    w.Byte(MaxLength); w.Byte(Precision); w.Byte(Scale);
                    break;
                case NVarChar: case NChar: case VarChar: case Char:
                    // Every string column is declared with the one fixed collation, where SQL
                    // Server sends the collation of the column.
                    w.UInt16(MaxLength); w.Bytes(Tds.Collation);
                    break;
                case VarBinary: case Binary:
                    w.UInt16(MaxLength);
                    break;
                case NText: case Text:
                    w.Int32(MaxLength); w.Bytes(Tds.Collation);
                    break;
                case Image:
                    w.Int32(MaxLength);
                    break;
                case DateN:
                    break;
                case DateTime2N:
                    w.Byte(Scale);
                    break;
                default:
                    w.Byte(MaxLength);
                    break;
            }
        }

        /// <summary>Reads a value: long, bool, double, decimal, DateTime, Guid, string, byte[] or null.</summary>
        public object ReadValue(TdsReader r)
        {
            byte[] data;
            if (IsPlp)
            {
                if ((ulong)r.Int64() == ulong.MaxValue)
                {
                    return null;
                }
                var all = new MemoryStream();
                for (int chunk = r.Int32(); chunk > 0; chunk = r.Int32())
                {
                    all.Write(r.Bytes(chunk), 0, chunk);
                }
                data = all.ToArray();
            }
            else
            {
                int length;
                if (Code == NText || Code == Text || Code == Image)
                {
                    length = r.Int32();
                }
                else if (MaxLength > 255 || IsString || Code == VarBinary || Code == Binary)
                {
                    length = r.UInt16();
                    length = length == 0xFFFF ? -1 : length;
                }
                else
                {
                    length = r.Byte();
                    length = length == 0 ? -1 : length;
                }
                if (length < 0)
                {
                    return null;
                }
                data = r.Bytes(length);
            }
            switch (Code)
            {
                case IntN:
                    return data.Length == 1 ? data[0] : data.Length == 2 ? BitConverter.ToInt16(data, 0)
                        : data.Length == 4 ? BitConverter.ToInt32(data, 0) : (object)BitConverter.ToInt64(data, 0);
                case BitN:
                    return data[0] != 0;
                case FltN:
                    return data.Length == 4 ? BitConverter.ToSingle(data, 0) : (object)BitConverter.ToDouble(data, 0);
                case MoneyN:
                    long money = data.Length == 4 ? BitConverter.ToInt32(data, 0)
                        : ((long)BitConverter.ToInt32(data, 0) << 32) | BitConverter.ToUInt32(data, 4);
                    return money / 10000m;
                case DecimalN: case NumericN:
                    var magnitude = new BigInteger(data.AsSpan(1), isUnsigned: true);
                    decimal value = (decimal)magnitude / (decimal)BigInteger.Pow(10, Scale);
                    return data[0] == 1 ? value : -value;
                case DateTimeN:
                    if (data.Length == 4)
                    {
                        return Base1900.AddDays(BitConverter.ToUInt16(data, 0)).AddMinutes(BitConverter.ToUInt16(data, 2));
                    }
                    return Base1900.AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, 4) * 10 / 3.0));
                case DateN:
                    return DateTime.MinValue.AddDays(data[0] | data[1] << 8 | data[2] << 16);
                case DateTime2N:
                    long units = 0;
                    for (int i = data.Length - 4; i >= 0; i--)
                    {
                        units = (units << 8) | data[i];
                    }
                    int days = data[data.Length - 3] | data[data.Length - 2] << 8 | data[data.Length - 1] << 16;
                    return DateTime.MinValue.AddDays(days).AddTicks(units * (long)Math.Pow(10, 7 - Scale));
                case GuidN:
                    return new Guid(data);
                case VarBinary: case Binary: case Image:
                    return data;
                default:
                    return (IsUnicode ? Encoding.Unicode : Ansi).GetString(data);
            }
        }

        /// <summary>Writes a value of the engine (long, double, string, ...) in this type.</summary>
        public void WriteValue(TdsWriter w, object value)
        {
            if (value is DBNull)
            {
                value = null;
            }
            if (IsString || Code == VarBinary || Code == Binary || Code == Image)
            {
                byte[] data = value == null ? null : value as byte[]
                    ?? (IsUnicode ? Encoding.Unicode : Ansi).GetBytes(Values.ToText(value));
                if (IsPlp)
                {
                    if (data == null)
                    {
                        w.Int64(-1);
                        return;
                    }
                    w.Int64(data.Length);
                    if (data.Length > 0)
                    {
                        w.Int32(data.Length);
                        w.Bytes(data);
                    }
                    w.Int32(0);
                    return;
                }
                if (Code == NText || Code == Text || Code == Image)
                {
                    w.Int32(data == null ? -1 : data.Length);
                }
                else
                {
                    if (data != null && data.Length > MaxLength)
                    {
                        Array.Resize(ref data, MaxLength);
                    }
                    w.UInt16(data == null ? 0xFFFF : data.Length);
                }
                if (data != null)
                {
                    w.Bytes(data);
                }
                return;
            }
            if (value == null)
            {
                w.Byte(0);
                return;
            }
            switch (Code)
            {
                case IntN:
                    long n = Values.ToInteger(value);
                    w.Byte(MaxLength);
                    if (MaxLength == 1) w.Byte((byte)n);
                    else if (MaxLength == 2) w.UInt16((ushort)n);
                    else if (MaxLength == 4) w.Int32((int)n);
                    else w.Int64(n);
                    break;
                case BitN:
                    w.Byte(1);
                    w.Byte(Values.ToInteger(value) != 0 ? 1 : 0);
                    break;
                case FltN:
                    w.Byte(MaxLength);
                    if (MaxLength == 4) w.Bytes(BitConverter.GetBytes((float)Values.ToDouble(value)));
                    else w.Bytes(BitConverter.GetBytes(Values.ToDouble(value)));
                    break;
                case MoneyN:
                    long money = (long)Math.Round(Values.ToDecimal(value) * 10000m);
                    w.Byte(MaxLength);
                    if (MaxLength == 4) w.Int32((int)money);
                    else { w.Int32((int)(money >> 32)); w.Int32((int)money); }
                    break;
                case DecimalN: case NumericN:
                    decimal d = Math.Round(Values.ToDecimal(value), Scale);
                    var magnitude = new BigInteger(Math.Abs(d) * (decimal)BigInteger.Pow(10, Scale));
                    var bytes = new byte[16];
                    magnitude.TryWriteBytes(bytes, out _, isUnsigned: true);
                    // The value is always 17 bytes long here. SQL Server sends 5, 9, 13 or 17
                    // bytes according to the precision.
                    w.Byte(17);
                    w.Byte(d < 0 ? 0 : 1);
                    w.Bytes(bytes);
                    break;
                case DateTimeN:
                    DateTime? t = Values.ToDateTime(value);
                    if (t == null) { w.Byte(0); break; }
                    w.Byte(8);
                    w.Int32((t.Value.Date - Base1900).Days);
                    w.Int32((int)Math.Round(t.Value.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                case DateN:
                    DateTime? date = Values.ToDateTime(value);
                    if (date == null) { w.Byte(0); break; }
                    int days = (date.Value.Date - DateTime.MinValue).Days;
                    w.Byte(3); w.Byte(days); w.Byte(days >> 8); w.Byte(days >> 16);
                    break;
                case GuidN:
                    Guid g;
                    if (value is Guid) g = (Guid)value;
                    else if (!Guid.TryParse(Values.ToText(value), out g)) { w.Byte(0); break; }
                    w.Byte(16);
                    w.Bytes(g.ToByteArray());
                    break;
                default:
                    // DateTime2N reaches this throw, so that type can be read from a parameter but
                    // not written in a reply. SQL Server returns datetime2 values.
                    throw new NotSupportedException("TDS type 0x" + Code.ToString("X2"));
            }
        }
    }
}
