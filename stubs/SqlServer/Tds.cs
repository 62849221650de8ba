// Stand-in for Microsoft SQL Server (see Program.cs): the part of the TDS 7.4 protocol ([MS-TDS]) that
// the service's SqlClient calls use. Messages in and out, the tokens of the answers, and RPC parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    // One TDS message: packets of 8-byte headers joined until the end-of-message bit.
    class TdsStream
    {
        readonly Stream net;
        /// <summary>
        /// Stays 4096 because the packet size a client asks for in LOGIN7 is never read, whereas
        /// SQL Server agrees on the requested size.
        /// </summary>
        public int PacketSize = 4096;

        public TdsStream(Stream net) { this.net = net; }

        public bool Read(out byte type, out byte status, out byte[] message)
        {
            var all = new MemoryStream();
            type = 0; status = 0; message = null;
            var header = new byte[8];
            do
            {
                if (!Fill(header)) return false;
                type = header[0];
                status |= header[1];
                var body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!Fill(body)) return false;
                all.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            message = all.ToArray();
            return true;
        }

        bool Fill(byte[] buffer)
        {
            for (int done = 0, n; done < buffer.Length; done += n)
                if ((n = net.Read(buffer, done, buffer.Length - done)) == 0) return false;
            return true;
        }

        public void Write(byte type, byte[] data)
        {
            byte id = 1;
            int offset = 0;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + size == data.Length;
                int length = size + 8;
                // The session ID in each header is 0; SQL Server puts the connection's session ID
                // there.
                net.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)(length >> 8), (byte)length, 0, 0, id++, 0 }, 0, 8);
                net.Write(data, offset, size);
                offset += size;
            } while (offset < data.Length);
            net.Flush();
        }
    }

    // The column types that answers carry, named as SQL Server declares them.
    enum ColumnType { NVarChar, Int, BigInt, Float, Decimal }

    // Tokens of a tabular answer.
    class TokenWriter
    {
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        /// <summary>
        /// Every decimal column is described as decimal(38,4) and its values are rounded to four
        /// places, unlike SQL Server, which sends each column's own precision and scale.
        /// </summary>
        public const int DecimalScale = 4;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        public readonly MemoryStream Buffer = new MemoryStream();
        readonly BinaryWriter w;

        public TokenWriter() { w = new BinaryWriter(Buffer, Encoding.Unicode); }

        public byte[] Take()
        {
            var data = Buffer.ToArray();
            Buffer.SetLength(0);
            return data;
        }

        void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        void Token(byte token, Action<BinaryWriter> body)
        {
            var part = new MemoryStream();
            body(new BinaryWriter(part, Encoding.Unicode));
            w.Write(token);
            w.Write((ushort)part.Length);
            w.Write(part.ToArray());
        }

        public void EnvChange(byte type, string newValue, string oldValue) =>
            Token(0xE3, b => { b.Write(type); b.Write((byte)newValue.Length); b.Write(Encoding.Unicode.GetBytes(newValue)); b.Write((byte)oldValue.Length); b.Write(Encoding.Unicode.GetBytes(oldValue)); });

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue) =>
            Token(0xE3, b => { b.Write(type); b.Write((byte)newValue.Length); b.Write(newValue); b.Write((byte)oldValue.Length); b.Write(oldValue); });

        public void CollationChange() => EnvChange(7, Collation, new byte[0]);

        public void LoginAck() =>
            Token(0xAD, b => { b.Write((byte)1); b.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); b.Write((byte)10); b.Write(Encoding.Unicode.GetBytes("SQL Server")); b.Write(new byte[] { 11, 0, 0x0C, 0x38 }); });

        public void Error(int number, string message, string procedure) =>
            Token(0xAA, b =>
            {
                b.Write(number); b.Write((byte)1); b.Write((byte)16);
                b.Write((ushort)message.Length); b.Write(Encoding.Unicode.GetBytes(message));
                b.Write((byte)0);
                b.Write((byte)procedure.Length); b.Write(Encoding.Unicode.GetBytes(procedure));
                b.Write(1);
            });

        public void Done(byte token, ushort status, long rows)
        {
            w.Write(token); w.Write(status); w.Write((ushort)0xC1); w.Write(rows);
        }

        public void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

        public void ColumnMetadata(string[] names, ColumnType[] types)
        {
            w.Write((byte)0x81);
            w.Write((ushort)names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                // Every column is reported nullable with user type 0 whatever its declaration,
                // whereas SQL Server reports each column's own nullability.
                w.Write(0); w.Write((ushort)0x0001);
                switch (types[i])
                {
                    case ColumnType.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                    case ColumnType.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                    case ColumnType.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                    case ColumnType.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write((byte)DecimalScale); break;
                    // Text columns are always described as nvarchar(max) with one fixed collation,
                    // even where the table declares a length or another type.
                    default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
                }
                BVarChar(names[i]);
            }
        }

        public void Row(object[] values, ColumnType[] types)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < values.Length; i++)
            {
                object v = values[i];
                switch (types[i])
                {
                    case ColumnType.Int:
                        if (v == null) w.Write((byte)0); else { w.Write((byte)4); w.Write((int)(long)v); }
                        break;
                    case ColumnType.BigInt:
                        if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write((long)v); }
                        break;
                    case ColumnType.Float:
                        if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write((double)v); }
                        break;
                    case ColumnType.Decimal:
                        if (v == null) { w.Write((byte)0); break; }
                        decimal d = Math.Round((decimal)v, DecimalScale);
                        var magnitude = new byte[16];
                        var bytes = new BigInteger(Math.Abs(d) * 10000m).ToByteArray();
                        Array.Copy(bytes, magnitude, Math.Min(bytes.Length, 16));
                        w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1)); w.Write(magnitude);
                        break;
                    default:
                        if (v == null) { w.Write(ulong.MaxValue); break; }
                        var text = Encoding.Unicode.GetBytes((string)v);
                        w.Write((ulong)text.Length);
                        if (text.Length > 0) { w.Write(text.Length); w.Write(text); }
                        w.Write(0);
                        break;
                }
            }
        }
    }

    // Reads the parts of a client message: ALL_HEADERS, RPC names, parameters and their values.
    class MessageReader
    {
        readonly BinaryReader r;
        readonly long end;

        public MessageReader(byte[] message)
        {
            r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            end = message.Length;
        }

        public bool AtEnd => r.BaseStream.Position >= end;

        public void SkipAllHeaders() => r.BaseStream.Position += r.ReadUInt32();

        public ushort UShort() => r.ReadUInt16();

        public string Chars(int count) => Encoding.Unicode.GetString(r.ReadBytes(count * 2));

        public string Rest() => Encoding.Unicode.GetString(r.ReadBytes((int)(end - r.BaseStream.Position)));

        public string LoginDatabase()
        {
            r.BaseStream.Position = 68;
            int offset = r.ReadUInt16(), length = r.ReadUInt16();
            r.BaseStream.Position = offset;
            return Chars(length);
        }

        // One RPC parameter: B_VARCHAR name, status flags, TYPE_INFO and its value.
        public KeyValuePair<string, object> Parameter()
        {
            string name = Chars(r.ReadByte());
            r.ReadByte();
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D:   // INTN, BITN, FLTN
                    {
                        r.ReadByte();
                        int len = r.ReadByte();
                        object v = null;
                        if (type == 0x6D && len == 8) v = r.ReadDouble();
                        else if (type == 0x6D && len == 4) v = (double)r.ReadSingle();
                        else if (len == 1) v = (long)r.ReadByte();
                        else if (len == 2) v = (long)r.ReadInt16();
                        else if (len == 4) v = (long)r.ReadInt32();
                        else if (len == 8) v = r.ReadInt64();
                        return new KeyValuePair<string, object>(name, v);
                    }
                case 0x6A: case 0x6C:              // DECIMALN, NUMERICN
                    {
                        r.ReadByte(); r.ReadByte();
                        int scale = r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return new KeyValuePair<string, object>(name, null);
                        bool positive = r.ReadByte() == 1;
                        var magnitude = new byte[len];
                        Array.Copy(r.ReadBytes(len - 1), magnitude, len - 1);
                        decimal d = (decimal)new BigInteger(magnitude);
                        for (int i = 0; i < scale; i++) d /= 10;
                        return new KeyValuePair<string, object>(name, positive ? d : -d);
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:   // NVARCHAR, NCHAR, VARCHAR, CHAR
                    {
                        ushort max = r.ReadUInt16();
                        r.ReadBytes(5);
                        // VARCHAR and CHAR bytes are decoded as Latin-1 whatever collation the
                        // client sent, whereas SQL Server uses the code page of that collation.
                        Encoding text = type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.Latin1;
                        byte[] bytes;
                        if (max == 0xFFFF)
                        {
                            ulong total = r.ReadUInt64();
                            if (total == ulong.MaxValue) return new KeyValuePair<string, object>(name, null);
                            var all = new MemoryStream();
                            for (int chunk; (chunk = r.ReadInt32()) != 0; ) all.Write(r.ReadBytes(chunk));
                            bytes = all.ToArray();
                        }
                        else
                        {
                            ushort len = r.ReadUInt16();
                            if (len == 0xFFFF) return new KeyValuePair<string, object>(name, null);
                            bytes = r.ReadBytes(len);
                        }
                        return new KeyValuePair<string, object>(name, text.GetString(bytes));
                    }
                default:
                    // Other parameter types, such as datetime, uniqueidentifier or varbinary, are
                    // refused here, though SQL Server accepts them.
                    throw new NotSupportedException("The stand-in does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
            }
        }
    }
}
