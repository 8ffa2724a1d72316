/*
 * Declares the same three calls as INTCIP1204 and adds GetParametersDetails; none of the members
 * hold the client, so it is supplied on each call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic
{

public interface INTCIP1209
{
    public Task<bool> CheckDevice(ISnmpLextmClientNtcip snmpClient, string ip);
    public Task<string> GetDeviceParameters(ISnmpLextmClientNtcip snmpClient, string ip);
    public Task<Dictionary<string, string>> GetParametersValues(ISnmpLextmClientNtcip snmpClient, string ip);
    /// <summary>
    /// The only member not found in INTCIP1204; it returns one string.
    /// </summary>
    public Task<string> GetParametersDetails(ISnmpLextmClientNtcip snmpClient, string ip);
}
}
