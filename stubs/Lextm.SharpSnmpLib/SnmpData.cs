// Stand-in for the #SNMP library (not served by the NuGet registry here): the SNMP value types
// that the project reads, decoded from and encoded to BER.
using System;
using System.Linq;
using System.Text;

namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// SNMP protocol versions, numbered as they are sent on the wire.
    /// </summary>
    public enum VersionCode
    {
        V1 = 0,
        V2 = 1
    }

    /// <summary>
    /// BER tags of the SNMP value types.
    /// </summary>
    public enum SnmpType : byte
    {
        Integer32 = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        ObjectIdentifier = 0x06,
        Counter32 = 0x41,
        Gauge32 = 0x42,
        TimeTicks = 0x43,
        NoSuchObject = 0x80,
        NoSuchInstance = 0x81,
        EndOfMibView = 0x82
    }

    /// <summary>
    /// A value carried in a variable binding.
    /// </summary>
    public interface ISnmpData
    {
        SnmpType TypeCode { get; }
    }

    /// <summary>
    /// INTEGER, and the unsigned Counter32, Gauge32 and TimeTicks.
    /// </summary>
    public sealed class Integer32 : ISnmpData
    {
        public Integer32(long value, SnmpType typeCode = SnmpType.Integer32)
        {
            this.Value = value;
            this.TypeCode = typeCode;
        }

        public long Value { get; }

        public SnmpType TypeCode { get; }

        public override string ToString() => this.Value.ToString();
    }

    /// <summary>
    /// OCTET STRING, read as UTF-8 text.
    /// </summary>
    public sealed class OctetString : ISnmpData
    {
        private readonly byte[] raw;

        public OctetString(string text) : this(Encoding.UTF8.GetBytes(text ?? string.Empty))
        {
        }

        internal OctetString(byte[] raw, SnmpType typeCode = SnmpType.OctetString)
        {
            this.raw = raw;
            this.TypeCode = typeCode;
        }

        public SnmpType TypeCode { get; }

        internal byte[] GetRaw() => this.raw;

        public override string ToString() => Encoding.UTF8.GetString(this.raw);
    }

    /// <summary>
    /// NULL, and the SNMPv2 exceptions noSuchObject, noSuchInstance and endOfMibView, which carry
    /// no content either.
    /// </summary>
    public sealed class Null : ISnmpData
    {
        public Null(SnmpType typeCode = SnmpType.Null)
        {
            this.TypeCode = typeCode;
        }

        public SnmpType TypeCode { get; }

        public override string ToString() => this.TypeCode.ToString();
    }

    /// <summary>
    /// OBJECT IDENTIFIER in dotted form; a leading dot is ignored.
    /// </summary>
    public sealed class ObjectIdentifier : ISnmpData
    {
        public ObjectIdentifier(string dotted)
        {
            this.Arcs = dotted.TrimStart('.').Split('.').Select(uint.Parse).ToArray();
        }

        internal ObjectIdentifier(uint[] arcs)
        {
            this.Arcs = arcs;
        }

        internal uint[] Arcs { get; }

        public SnmpType TypeCode => SnmpType.ObjectIdentifier;

        public override string ToString() => string.Join(".", this.Arcs);
    }

    /// <summary>
    /// A variable binding: an object and its value (NULL in a request).
    /// </summary>
    public sealed class Variable
    {
        public Variable(ObjectIdentifier id) : this(id, new Null())
        {
        }

        public Variable(ObjectIdentifier id, ISnmpData data)
        {
            this.Id = id ?? throw new ArgumentNullException(nameof(id));
            this.Data = data;
        }

        public ObjectIdentifier Id { get; }

        public ISnmpData Data { get; }
    }
}
