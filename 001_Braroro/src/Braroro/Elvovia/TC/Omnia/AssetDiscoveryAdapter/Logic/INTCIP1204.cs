/*
 * Contract for querying a device at a given IP address through an SNMP client that is passed in on
 * every call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic
{

public interface INTCIP1204
{
    public Task<bool> CheckDevice(ISnmpLextmClientNtcip snmpClient, string ip);
    public Task<string> GetDeviceParameters(ISnmpLextmClientNtcip snmpClient, string ip);
    /// <summary>
    /// Both keys and values come back as strings.
    /// </summary>
    public Task<Dictionary<string, string>> GetParametersValues(ISnmpLextmClientNtcip snmpClient, string ip);
}
}
