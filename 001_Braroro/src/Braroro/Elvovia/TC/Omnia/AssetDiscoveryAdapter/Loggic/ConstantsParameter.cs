/*
 * Shared string constants: five key names for device attributes, plus one protocol value.
 */
namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Loggic
{
public static class ConstantsParameter
{
    public const string AddressKey = "IP_ADDRESS";
    public const string PortKey = "SNMP";
    public const string DetectionUnitKey = "DetectionUnitId";
    public const string SubSystemKey = "SubSystemId";
    public const string ProtocolKey = "PROTOCOL_TYPE";
    /// <summary>
    /// The only constant that is a value rather than a key name.
    /// </summary>
    public const string ProtocolValue = "NTCIP_1209";

}
}
