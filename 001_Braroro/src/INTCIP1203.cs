using System.Collections.Generic;
using System.Threading.Tasks;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp;

/// <summary>
/// Interface for NTCIP1203 protocol operations.
/// Defines methods for device checks and parameter retrieval.
/// </summary>
public interface INTCIP1203
{
    /// <summary>
    /// Checks if a device is online using the specified SNMP client.
    /// </summary>
    /// <param name="snmpClient">Interface for sending/receiving SNMP messages.</param>
    /// <param name="ip">IP address of the device.</param>
    /// <returns>True if device is online; otherwise False.</returns>
    Task<bool> CheckDevice(ISnmpLextmClientNtcip snmpClient, string ip);

    /// <summary>
    /// Retrieves parameters for the device.
    /// </summary>
    /// <param name="snmpClient">SNMP client interface.</param>
    /// <param name="ip">IP address of the device.</param>
    /// <returns>A string containing device parameters.</returns>
    Task<string> GetDeviceParameters(ISnmpLextmClientNtcip snmpClient, string ip);

    /// <summary>
    /// Gets DMS status notes for the device.
    /// </summary>
    /// <param name="snmpClient">SNMP client interface.</param>
    /// <param name="ip">IP address of the device.</param>
    /// <returns>DMS status notes.</returns>
    string GetDmsStatusNotes(ISnmpLextmClientNtcip snmpClient, string ip);

    /// <summary>
    /// Retrieves dynamic device parameters as name-value pairs.
    /// </summary>
    /// <param name="snmpClient">SNMP client interface.</param>
    /// <param name="ip">IP address of the device.</param>
    /// <returns>Dictionary of parameter names and values.</returns>
    Task<Dictionary<string, string>> GetParametersValues(ISnmpLextmClientNtcip snmpClient, string ip);
}
