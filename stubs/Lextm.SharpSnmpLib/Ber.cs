// Stand-in for the #SNMP library (not served by the NuGet registry here): the BER encoding of
// SNMP v1/v2c messages (X.690 definite-length form, as SNMP uses it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// Encodes and decodes the BER type-length-value items of an SNMP message.
    /// </summary>
    internal static class Ber
    {
        public static byte[] Tlv(byte tag, params byte[][] contents)
        {
            var content = contents.SelectMany(c => c).ToArray();
            var length = content.Length < 0x80
                ? new[] { (byte)content.Length }
                : new byte[] { 0x82, (byte)(content.Length >> 8), (byte)content.Length };
            return new[] { tag }.Concat(length).Concat(content).ToArray();
        }

        public static byte[] Integer(long value)
        {
            // Two's complement, big-endian, without redundant leading bytes.
            var bytes = BitConverter.GetBytes(value).Reverse().ToList();
            while (bytes.Count > 1 && ((bytes[0] == 0 && bytes[1] < 0x80) || (bytes[0] == 0xFF && bytes[1] >= 0x80)))
            {
                bytes.RemoveAt(0);
            }

            return Tlv((byte)SnmpType.Integer32, bytes.ToArray());
        }

        public static byte[] Encode(ObjectIdentifier oid)
        {
            var arcs = oid.Arcs;
            var content = new List<byte> { (byte)(arcs[0] * 40 + arcs[1]) };
            foreach (var arc in arcs.Skip(2))
            {
                var groups = new Stack<byte>();
                var rest = arc;
                do
                {
                    groups.Push((byte)((rest & 0x7F) | (groups.Count > 0 ? 0x80u : 0u)));
                    rest >>= 7;
                }
                while (rest > 0);
                content.AddRange(groups);
            }

            return Tlv((byte)SnmpType.ObjectIdentifier, content.ToArray());
        }

        /// <summary>
        /// Reads one item at the reader's position: its tag and its content.
        /// </summary>
        public static (byte Tag, byte[] Content) Read(BinaryReader reader)
        {
            var tag = reader.ReadByte();
            int length = reader.ReadByte();
            if (length >= 0x80)
            {
                var count = length & 0x7F;
                length = 0;
                for (var i = 0; i < count; i++)
                {
                    length = (length << 8) | reader.ReadByte();
                }
            }

            var content = reader.ReadBytes(length);
            if (content.Length != length)
            {
                throw new InvalidDataException("Truncated BER item.");
            }

            return (tag, content);
        }

        /// <summary>
        /// The items inside a constructed item's content.
        /// </summary>
        public static List<(byte Tag, byte[] Content)> Items(byte[] content)
        {
            var items = new List<(byte, byte[])>();
            using var reader = new BinaryReader(new MemoryStream(content));
            while (reader.BaseStream.Position < content.Length)
            {
                items.Add(Read(reader));
            }

            return items;
        }

        public static long ToInteger(byte[] content, bool signed = true)
        {
            long value = signed && content.Length > 0 && content[0] >= 0x80 ? -1 : 0;
            foreach (var b in content)
            {
                value = (value << 8) | b;
            }

            return value;
        }

        public static ISnmpData Decode(byte tag, byte[] content)
        {
            switch ((SnmpType)tag)
            {
                case SnmpType.Integer32:
                    return new Integer32(ToInteger(content));
                // This stub returns Counter32, Gauge32 and TimeTicks as its own Integer32 carrying
                // the original tag as TypeCode. Any unlisted tag, IpAddress and Counter64 among
                // them, becomes an OctetString of the raw bytes. #SNMP instead decodes these into
                // their own Counter32, Gauge32, TimeTicks, IP and Counter64 classes.
                case SnmpType.Counter32:
                case SnmpType.Gauge32:
                case SnmpType.TimeTicks:
                    return new Integer32(ToInteger(content, false), (SnmpType)tag);
                case SnmpType.Null:
                case SnmpType.NoSuchObject:
                case SnmpType.NoSuchInstance:
                case SnmpType.EndOfMibView:
                    return new Null((SnmpType)tag);
                case SnmpType.ObjectIdentifier:
                    return DecodeOid(content);
                default:
                    return new OctetString(content, (SnmpType)tag);
            }
        }

        private static ObjectIdentifier DecodeOid(byte[] content)
        {
            var arcs = new List<uint> { (uint)Math.Min(content[0] / 40, 2), 0 };
            arcs[1] = content[0] - arcs[0] * 40;
            uint arc = 0;
            foreach (var b in content.Skip(1))
            {
                arc = (arc << 7) | (uint)(b & 0x7F);
                if (b < 0x80)
                {
                    arcs.Add(arc);
                    arc = 0;
                }
            }

            return new ObjectIdentifier(arcs.ToArray());
        }
    }
}
