/*
 * Queries an NTCIP 1209 device through an ISnmpLextmClientNtcip client and turns the answers into
 * discovery data. CheckDevice maps the system status to a boolean. GetParametersValues sends its
 * own SNMP v1 GET to the client's host, port and community and builds a one-entry dictionary. The
 * other methods read the sensor zones from the client and format them. GetParametersDetails goes
 * through GetDeviceParametersList, and both zone methods read the zones again on every call.
 */
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp;
using Braroro.Elvovia.TC.Libs.Abstractions.Logging;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic
{
    public class NTCIP1209 : INTCIP1209
    {
            public NTCIP1209() { }

            /// <summary>
            /// Checks if NTCIP 1209 device is online by querying the 1209 system status.
            /// </summary>
            public async Task<bool> CheckDevice(ISnmpLextmClientNtcip snmpClient, string ip)
            {
                // Runs synchronously on the caller's thread despite the async signature; any
                // status other than Ok gives false.
                var status = snmpClient.Get1209SystemStatus();
                return status == Snmp.SnmpModels.SystemSensorStatus.Ok;
            }

         /// <summary>
        /// Retrieves dynamic device parameters (Max Sensor Zones) as a dictionary.
        /// </summary>
        public async Task<Dictionary<string, string>> GetParametersValues(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            var resultDict = new Dictionary<string, string>();
            // Built before the try block, so a host that IPAddress.Parse cannot read as a literal
            // address throws to the caller instead of producing Unknown.
            var endpoint = new IPEndPoint(IPAddress.Parse(snmpClient.GetHost()), snmpClient.GetPort());
            try
            {
                var oid = "1.3.6.1.4.1.1206.4.2.4.1.4.0"; // MaxSensorZones OID
                // Messenger.Get blocks, so Task.Run moves it off the calling thread; the request
                // is fixed to SNMP v1 and uses the client's timeout.
                var result = await Task.Run(() =>
                    Messenger.Get(VersionCode.V1, endpoint, new OctetString(snmpClient.GetCommunity()), new List<Variable> { new Variable(new ObjectIdentifier(oid)) }, snmpClient.GetTimeout())
                );
                if (result != null && result.Count > 0)
                {
                    var value = result[0].Data.ToString();
                    // Example: data rendering as "16" stores "16", while non-numeric text stores
                    // "Unknown".
                    if (int.TryParse(value, out int maxSensorZones))
                    {
                        Logger.Info($"NTCP1209: MaxSensorZones returned: {maxSensorZones}");
                        resultDict["Max Sensor Zones"] = maxSensorZones.ToString();
                    }
                    else
                    {
                        Logger.Warn($"NTCP1209: Unable to parse MaxSensorZones value: {value}");
                        resultDict["Max Sensor Zones"] = "Unknown";
                    }
                }
                else
                {
                    Logger.Warn($"NTCP1209: No response for MaxSensorZones OID");
                    resultDict["Max Sensor Zones"] = "Unknown";
                }
            }
            catch (System.Exception e)
            {
                // Matching NoSuchName only changes the log text; every failure sets the key to
                // Unknown, so once the endpoint is built the dictionary always holds exactly one
                // entry.
                if (e.Message.Contains("NoSuchName"))
                {
                    Logger.Warn($"NTCP1209: NoSuchName error for MaxSensorZones OID: {e.Message}");
                }
                else
                {
                    Logger.Warn($"NTCP1209: Error retrieving MaxSensorZones OID: {e.Message}");
                }
                resultDict["Max Sensor Zones"] = "Unknown";
            }
            return resultDict;
        }

        /// <summary>
        /// Gets parameter details for 1209 device (details only, no name-value pairs).
        /// </summary>
   public async Task<string> GetParametersDetails(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            // Example: two zones rendering as z=1 and z=2 give
            // "SensorZones=2;Detectors=z1&z2|;...", and a null zone list gives
            // "SensorZones=0;Detectors=Unknown|;...".
            var (detectors, count) = await GetDeviceParametersList(snmpClient, ip);
            // The fields are semicolon-separated key=value pairs; Empty marks fields not filled
            // here, and IP_ADDRESS echoes the ip argument rather than the client's host.
            return $"SensorZones={count};" +
                                $"Detectors={detectors}|;" +
                                $"CommunicationsTimeout={snmpClient.GetTimeout()};" +
                                "DisabledDiagnosticStatusValidation=Empty;" +
                                $"SubSystemId=Empty;" +
                                $"AreaId=Empty;" +
                                $"IP_ADDRESS={ip};" +
                                $"PROTOCOL_TYPE=NTCIP_1209;" +
                                $"SNMP={snmpClient.GetPort()};" +
                                "AssetTag=Empty";
        }

        /// <summary>
        /// Retrieves device parameters (sensor zones) as a string for DeviceDetails.
        /// </summary>
        public async Task<string> GetDeviceParameters(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            var sensorZones = snmpClient.GetAll1209SensorZones();

            // Zones are joined with ';' as rendered, with '=' kept, unlike
            // GetDeviceParametersList; an empty collection gives an empty string, and only null
            // gives Unknown.
            return (sensorZones == null)
                ? "Unknown"
                : string.Join(";", sensorZones.Select(z => z.ToString()));
        }

        /// <summary>
        /// Combines sensor zone detector ids and count for DeviceParameters/DeviceDetails.
        /// </summary>
        public async Task<(string, int)> GetDeviceParametersList(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            var sensorZones = snmpClient.GetAll1209SensorZones();
                if (sensorZones == null)
                    return ("Unknown", 0);

                // Removing '=' stops the joined value from adding key=value separators inside the
                // Detectors field of GetParametersDetails.
                string detectors = string.Join("&", sensorZones.Select(z => z.ToString().Replace("=", "")));
                int count = sensorZones.Count();
                return (detectors, count);
        }
    }
}
