// Stand-in for SQL Server (not Microsoft code): the TDS 7.4 wire protocol as the .NET/Mono
// SqlClient speaks it. Packets, the login, the value formats of parameters and bulk rows, and
// the tokens of the answers.
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServer;

/// <summary>Type of a column or parameter as TDS describes it.</summary>
public class TdsType
{
    public byte Type;
    public int MaxLen;
    public byte Precision, Scale;
    public string Name;
    public List<TdsType> Columns;   // table-valued parameter
    public bool Plp => (Type == 0xE7 || Type == 0xA7 || Type == 0xA5 || Type == 0xAF || Type == 0xEF || Type == 0xAD) && MaxLen == 0xFFFF || Type == 0xF1;
}

/// <summary>Reads the values of a client message.</summary>
public class TdsReader
{
    readonly byte[] b;
    public int Pos;
    public TdsReader(byte[] data, int pos = 0) { b = data; Pos = pos; }
    public bool Eof => Pos >= b.Length;
    public byte U8() => b[Pos++];
    public ushort U16() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
    public int I32() { var v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
    public long I64() { var v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
    public byte[] Bytes(int n) { var v = new byte[n]; Array.Copy(b, Pos, v, 0, n); Pos += n; return v; }
    public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(b, Pos, chars * 2); Pos += chars * 2; return s; }
    public string BVarChar() => Ucs2(U8());
    public string UsVarChar() => Ucs2(U16());

    public TdsType TypeInfo()
    {
        var t = new TdsType { Type = U8() };
        switch (t.Type)
        {
            case 0x1F: case 0x30: case 0x32: case 0x34: case 0x38: case 0x3A: case 0x3B:
            case 0x3C: case 0x3D: case 0x3E: case 0x7A: case 0x7F:
                break;
            case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
            case 0x2F: case 0x27: case 0x2D: case 0x25:
                t.MaxLen = U8(); break;
            case 0x37: case 0x3F: case 0x6A: case 0x6C:
                t.MaxLen = U8(); t.Precision = U8(); t.Scale = U8(); break;
            case 0x28: break;
            case 0x29: case 0x2A: case 0x2B: t.Scale = U8(); break;
            case 0xA5: case 0xAD: t.MaxLen = U16(); break;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: t.MaxLen = U16(); Pos += 5; break;
            case 0x22: case 0x23: case 0x63:
                t.MaxLen = I32(); if (t.Type != 0x22) Pos += 5; break;
            case 0xF1:
                if (U8() != 0) { BVarChar(); BVarChar(); UsVarChar(); }
                break;
            case 0xF3:
                BVarChar(); BVarChar(); t.Name = BVarChar();
                t.Columns = new List<TdsType>();
                int n = U16();
                if (n != 0xFFFF)
                    for (int i = 0; i < n; i++)
                    {
                        I32(); U16();
                        var c = TypeInfo();
                        c.Name = BVarChar();
                        t.Columns.Add(c);
                    }
                while (true)
                {
                    byte tok = U8();
                    if (tok == 0) break;
                    if (tok == 0x10) { int k = U16(); Pos += k * 2; }
                    else if (tok == 0x11) { int k = U16(); Pos += k * 3; }
                }
                break;
            default:
                // Only the listed type codes are read, and any other, such as sql_variant or a CLR
                // user type, throws here, while SQL Server accepts them.
                throw new NotSupportedException($"Tipo TDS no soportado: 0x{t.Type:X2}");
        }
        return t;
    }

    static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

    /// <summary>A value in the format of its type (RPC parameters, bulk rows, TVP rows).</summary>
    public object Value(TdsType t)
    {
        if (t.Type == 0xF3) return TvpRows(t);
        if (t.Plp) return PlpValue(t);
        int len;
        switch (t.Type)
        {
            case 0x1F: return null;
            case 0x30: return (int)U8();
            case 0x32: return U8() != 0;
            case 0x34: return (int)(short)U16();
            case 0x38: return I32();
            case 0x7F: return I64();
            case 0x3B: { var v = BitConverter.ToSingle(b, Pos); Pos += 4; return (double)v; }
            case 0x3E: { var v = BitConverter.ToDouble(b, Pos); Pos += 8; return v; }
            case 0x3D: return DateTime8();
            case 0x3A: { int d = U16(); int m = U16(); return Base1900.AddDays(d).AddMinutes(m); }
            case 0x3C: return Money8();
            case 0x7A: return (decimal)I32() / 10000m;
            case 0x22: case 0x23: case 0x63:
                len = I32();
                if (len == -1) return null;
                { var raw = Bytes(len); return t.Type == 0x22 ? raw : t.Type == 0x63 ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw); }
        }
        len = t.Type is 0xA5 or 0xA7 or 0xAD or 0xAF or 0xE7 or 0xEF ? U16() : U8();
        if (len == 0xFFFF || (len == 0 && t.Type is not (0xA5 or 0xA7 or 0xAD or 0xAF or 0xE7 or 0xEF or 0x27 or 0x2F or 0x25 or 0x2D)))
            return null;
        switch (t.Type)
        {
            case 0x26: return len switch { 1 => (int)U8(), 2 => (int)(short)U16(), 4 => I32(), _ => (object)I64() };
            case 0x68: return U8() != 0;
            case 0x6D: if (len == 4) { var v = BitConverter.ToSingle(b, Pos); Pos += 4; return (double)v; } else { var v = BitConverter.ToDouble(b, Pos); Pos += 8; return v; }
            case 0x6E: return len == 4 ? (decimal)I32() / 10000m : Money8();
            case 0x6F: if (len == 4) { int d = U16(); int m = U16(); return Base1900.AddDays(d).AddMinutes(m); } return DateTime8();
            case 0x24: return new Guid(Bytes(16)).ToString().ToUpperInvariant();
            case 0x37: case 0x3F: case 0x6A: case 0x6C:
                {
                    byte sign = U8();
                    var mag = new BigInteger(Bytes(len - 1), isUnsigned: true);
                    decimal v = (decimal)mag / (decimal)Math.Pow(10, t.Scale);
                    return sign == 1 ? v : -v;
                }
            case 0x28: return DateN();
            case 0x29: return TimeN(len, t.Scale).ToString();
            case 0x2A: { var tm = TimeN(len - 3, t.Scale); return DateN() + tm; }
            case 0x2B: { var tm = TimeN(len - 5, t.Scale); var d = DateN() + tm; Pos += 2; return d; }
            case 0xE7: case 0xEF: return Ucs2(len / 2);
            case 0xA7: case 0xAF: case 0x27: case 0x2F: return Encoding.Latin1.GetString(Bytes(len));
            default: return Bytes(len);
        }
    }

    DateTime DateTime8()
    {
        int days = I32(); uint ticks = (uint)I32();
        return Base1900.AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3));
    }
    decimal Money8() { long hi = I32(); long lo = (uint)I32(); return (decimal)((hi << 32) | lo) / 10000m; }
    DateTime DateN() { int d = b[Pos] | b[Pos + 1] << 8 | b[Pos + 2] << 16; Pos += 3; return DateTime.MinValue.AddDays(d); }
    TimeSpan TimeN(int len, int scale)
    {
        long v = 0;
        for (int i = 0; i < len; i++) v |= (long)b[Pos + i] << (8 * i);
        Pos += len;
        return TimeSpan.FromTicks(v * (long)Math.Pow(10, 7 - scale));
    }

    object PlpValue(TdsType t)
    {
        long total = I64();
        if (total == -1) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int chunk = I32();
            if (chunk == 0) break;
            ms.Write(b, Pos, chunk); Pos += chunk;
        }
        var raw = ms.ToArray();
        return t.Type switch
        {
            0xE7 or 0xEF or 0xF1 => Encoding.Unicode.GetString(raw),
            0xA7 or 0xAF => Encoding.Latin1.GetString(raw),
            _ => raw
        };
    }

    List<object[]> TvpRows(TdsType t)
    {
        var rows = new List<object[]>();
        while (U8() == 0x01)
        {
            var row = new object[t.Columns.Count];
            for (int i = 0; i < row.Length; i++) row[i] = Value(t.Columns[i]);
            rows.Add(row);
        }
        return rows;
    }
}

/// <summary>Writes the tokens of a server answer.</summary>
public class TdsWriter
{
    public readonly MemoryStream Ms = new();
    public void U8(int v) => Ms.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) => Ms.Write(BitConverter.GetBytes(v));
    public void I64(long v) => Ms.Write(BitConverter.GetBytes(v));
    public void Raw(byte[] v) => Ms.Write(v);
    public void BVarChar(string s) { U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    /// <summary>A token whose body starts with its own 2-byte length.</summary>
    public void Sized(byte token, Action<TdsWriter> body)
    {
        var inner = new TdsWriter();
        body(inner);
        U8(token); U16((int)inner.Ms.Length); Raw(inner.Ms.ToArray());
    }

    public void EnvChange(int type, string newValue, string oldValue) =>
        Sized(0xE3, w => { w.U8(type); w.BVarChar(newValue); w.BVarChar(oldValue); });

    public void EnvChangeBytes(int type, byte[] newValue, byte[] oldValue) =>
        Sized(0xE3, w => { w.U8(type); w.U8(newValue.Length); w.Raw(newValue); w.U8(oldValue.Length); w.Raw(oldValue); });

    public void LoginAck() => Sized(0xAD, w =>
    {
        w.U8(1);
        w.Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        w.BVarChar("Microsoft SQL Server");
        w.Raw(new byte[] { 16, 0, 0x10, 0x00 });
    });

    public void Error(int number, string message, int cls = 16) => Sized(0xAA, w =>
    {
        w.I32(number); w.U8(1); w.U8(cls);
        w.UsVarChar(message.Length > 4000 ? message[..4000] : message);
        w.BVarChar("SqlServerStandIn"); w.BVarChar(""); w.I32(1);
    });

    public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
    public void Done(byte token, int status, long count, int command = 0xC1)
    {
        U8(token); U16(status); U16(command); I64(count);
    }

    public void ReturnStatus(int v) { U8(0x79); I32(v); }

    /// <summary>COLMETADATA and ROW tokens of a result set.</summary>
    public void ResultSet(ResultSet rs)
    {
        U8(0x81); U16(rs.Columns.Count);
        foreach (var c in rs.Columns)
        {
            // Every column is sent with user type 0 and the same flags, whatever its nullability
            // or identity, while SQL Server sets these per column.
            I32(0); U16(0x0009);
            WriteTypeInfo(c);
            BVarChar(c.Name ?? "");
        }
        foreach (var row in rs.Rows)
        {
            U8(0xD1);
            for (int i = 0; i < row.Length; i++) WriteValue(rs.Columns[i], row[i]);
        }
    }

    void WriteTypeInfo(Column c)
    {
        switch (c.Kind)
        {
            case ColKind.Int: U8(0x26); U8(4); break;
            case ColKind.BigInt: U8(0x26); U8(8); break;
            case ColKind.Float: U8(0x6D); U8(8); break;
            case ColKind.Bit: U8(0x68); U8(1); break;
            case ColKind.DateTime: U8(0x6F); U8(8); break;
            case ColKind.Decimal: U8(0x6A); U8(17); U8(c.Precision); U8(c.Scale); break;
            case ColKind.Binary: U8(0xA5); U16(0xFFFF); break;
            // Every kind not listed above goes out as nvarchar(max) with one fixed collation, and
            // binary data as varbinary(max). SQL Server instead describes each column by its
            // declared type, length and collation.
            default: U8(0xE7); U16(0xFFFF); Raw(Collation); break;
        }
    }

    void WriteValue(Column c, object v)
    {
        switch (c.Kind)
        {
            case ColKind.Int: if (v == null) U8(0); else { U8(4); I32(Convert.ToInt32(v)); } break;
            case ColKind.BigInt: if (v == null) U8(0); else { U8(8); I64(Convert.ToInt64(v)); } break;
            case ColKind.Float: if (v == null) U8(0); else { U8(8); Raw(BitConverter.GetBytes(Convert.ToDouble(v))); } break;
            case ColKind.Bit: if (v == null) U8(0); else { U8(1); U8(Convert.ToBoolean(v) ? 1 : 0); } break;
            case ColKind.DateTime:
                if (v == null) { U8(0); break; }
                {
                    var d = (DateTime)v;
                    U8(8); I32((d.Date - new DateTime(1900, 1, 1)).Days);
                    I32((int)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                }
                break;
            case ColKind.Decimal:
                if (v == null) { U8(0); break; }
                {
                    var d = Convert.ToDecimal(v);
                    var mag = new BigInteger(Math.Round(Math.Abs(d) * (decimal)Math.Pow(10, c.Scale)));
                    var bytes = new byte[16];
                    mag.TryWriteBytes(bytes, out _, isUnsigned: true);
                    U8(17); U8(d < 0 ? 0 : 1); Raw(bytes);
                }
                break;
            case ColKind.Binary: Plp(v as byte[]); break;
            default: Plp(v == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))); break;
        }
    }

    void Plp(byte[] data)
    {
        if (data == null) { I64(-1); return; }
        I64(data.Length);
        if (data.Length > 0) { I32(data.Length); Raw(data); }
        I32(0);
    }
}

/// <summary>Packets of one client connection.</summary>
public class TdsStream
{
    readonly NetworkStream s;
    /// <summary>
    /// The size stays 4096 for the whole connection and does not follow the size a client asks for
    /// at login, while SQL Server agrees a packet size with the client and reports it in an
    /// ENVCHANGE.
    /// </summary>
    public int PacketSize = 4096;
    public TdsStream(NetworkStream stream) { s = stream; }

    /// <summary>Reads a whole message (all packets until end-of-message); null when closed.</summary>
    public (byte type, byte[] data)? Read()
    {
        var ms = new MemoryStream();
        byte type = 0;
        var head = new byte[8];
        while (true)
        {
            if (!Fill(head)) return null;
            type = head[0];
            int len = head[2] << 8 | head[3];
            var body = new byte[len - 8];
            if (!Fill(body)) return null;
            ms.Write(body);
            if ((head[1] & 0x01) != 0) break;
        }
        return (type, ms.ToArray());
    }

    bool Fill(byte[] buf)
    {
        int got = 0;
        while (got < buf.Length)
        {
            int n = s.Read(buf, got, buf.Length - got);
            if (n <= 0) return false;
            got += n;
        }
        return true;
    }

    public void Write(byte type, byte[] data)
    {
        int max = PacketSize - 8, off = 0, id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            var p = new byte[n + 8];
            p[0] = type; p[1] = (byte)(last ? 1 : 0);
            p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
            // The session id in bytes 4 and 5 and the window byte stay zero, while SQL Server puts
            // the session's id in every packet it sends.
            p[6] = (byte)id++;
            Array.Copy(data, off, p, 8, n);
            s.Write(p);
            off += n;
        } while (off < data.Length);
        s.Flush();
    }
}
