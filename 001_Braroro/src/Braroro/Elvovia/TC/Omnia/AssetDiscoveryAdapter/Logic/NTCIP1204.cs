namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Braroro.Elvovia.TC.Libs.Abstractions.Logging;
    using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp;
    using System.Net;
    using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp.SnmpModels;
    using System;
    using System.Linq;

    /// <summary>
    /// NTCIP 1204 (environmental sensor station) device handling
    /// </summary>
    public class NTCIP1204 : INTCIP1204
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NTCIP1204"/> class.
        /// </summary>
        public NTCIP1204()
        {
        }

        /// <summary>
        /// This function retrieves the Ntcip1204SystemStatus enum
        /// </summary>
        /// <param name="snmpClient">The SNMP client used to retrieve the system status</param>
        /// <param name="ip">The IP address of the device</param>
        /// <returns>A Task with a boolean value which indicates whether
        /// the device is an EssVaad or not</returns>
        public async Task<bool> CheckDevice(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            // Only an Ok sensor status counts as a station, so a station reporting any fault is
            // not detected.
            if (snmpClient.Get1204SystemStatus() == SystemSensorStatus.Ok)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function retrieves the Ntcip1204 environmental status notes
        /// for a device at a specific IP address.
        /// </summary>
        /// <param name="snmpClient">The SNMP client used to communicate with the device</param>
        /// <param name="ip">The IP address of the device</param>
        /// <returns>
        /// A Task representing the asynchronous operation,
        /// with the status notes string as the result
        /// </returns>
        public async Task<string> GetDeviceParameters(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            // The parameter text for a station is the same status line built by GetEssStatusNotes.
            return await GetEssStatusNotes(snmpClient,ip);
        }

      
        /// <summary>
        /// Reads each listed ESS object in turn over SNMP v1 and returns them as one "name
        /// (oid)=value" line; missing objects are left out.
        /// </summary>
        public async Task<string> GetEssStatusNotes(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            // Updated list based on ESS-MIB per manufacturer spec:
            var oidsToGet = new List<string>
    {
        "1.3.6.1.4.1.1206.4.2.5.2.1.2.0", //essStatDescription

        "1.3.6.1.4.1.1206.4.2.5.1.2.1.0", //EnvironmentalSensorStationType, indicates whether a road station (1), a bridge station (2), or a tunnel station (3) is being polled 

        "1.3.6.1.4.1.1206.4.2.5.2.2.1.0", //EnvironmentalSensorStationLatitude
        "1.3.6.1.4.1.1206.4.2.5.2.2.2.0", //EnvironmentalSensorStationLongitude

        "1.3.6.1.4.1.1206.4.2.5.2.3.1.0", //EnvironmentalSensorStationHeightSensor1, height of Sensor 1 above ground or bridge/tunnel surface (cm)
        "1.3.6.1.4.1.1206.4.2.5.2.3.2.0", //EnvironmentalSensorStationHeightPressure, height of the pressure sensor above ground (cm) 

        "1.3.6.1.4.1.1206.4.2.5.1.11.2.0", //AverageWindSpeed10MinAvg (CDS, EntityKind: 225)
        "1.3.6.1.4.1.1206.4.2.5.1.11.1.0", //AverageWindDirection10MinAvg (CDS, EntityKind: 224) 

        "1.3.6.1.4.1.1206.4.2.5.1.11.41.0", //WindGust10MinPeak, of the highest 3 second average wind speed detected in last 10 minutes (m/s)
        "1.3.6.1.4.1.1206.4.2.5.1.11.43.0", //WindGust10MinPeakDirection, direction of wind gust identified in essMaxWindGustSpd (degrees)

        "1.3.6.1.4.1.1206.4.2.5.2.5.2.1.1", //Sens1Temp, temperature sensor 1 (degrees C)

        "1.3.6.1.4.1.1206.4.2.5.1.13.3.0", //RelativeHumidity (ESS)

        "1.3.6.1.4.1.1206.4.2.5.2.6.10.0", //RoadSensorPrecipitationSensorMake, model of the precipitation sensor used

        "1.3.6.1.4.1.1206.4.2.5.1.14.24.0", //EssSolarRadiation

        "1.3.6.1.4.1.1206.4.2.5.2.8.1.0" //essVisibility
    };

            // Every OID in the request list should have an entry here; an OID without one shows up
            // in the output under its raw number.
            var friendlyNames = new Dictionary<string, string>
            {
                { "1.3.6.1.4.1.1206.4.2.5.2.1.2.0", "Site Description" },
                { "1.3.6.1.4.1.1206.4.2.5.1.2.1.0", "Type of Station" },
                { "1.3.6.1.4.1.1206.4.2.5.2.2.1.0", "Latitude" },
                { "1.3.6.1.4.1.1206.4.2.5.2.2.2.0", "Longitude" },
                { "1.3.6.1.4.1.1206.4.2.5.2.3.1.0", "Reference Height" },
                { "1.3.6.1.4.1.1206.4.2.5.2.3.2.0", "Pressure Height" },
                { "1.3.6.1.4.1.1206.4.2.5.1.11.2.0", "Average Wind Speed" },
                { "1.3.6.1.4.1.1206.4.2.5.1.11.1.0", "Average Wind Direction" },
                { "1.3.6.1.4.1.1206.4.2.5.1.11.41.0", "Maximum Wind Gust Speed" },
                { "1.3.6.1.4.1.1206.4.2.5.1.11.43.0", "Wind Gust Direction" },
                {"1.3.6.1.4.1.1206.4.2.5.2.5.2.1.1", "Temperature Sensor Reading"},
                { "1.3.6.1.4.1.1206.4.2.5.1.13.3.0", "Relative Humidity" },
                { "1.3.6.1.4.1.1206.4.2.5.2.6.10.0", "Precipitation Sensor Model" },
                

                { "1.3.6.1.4.1.1206.4.2.5.1.14.24.0", "Solar Radiation" },
                { "1.3.6.1.4.1.1206.4.2.5.2.8.1.0", "Visibility" },
                
            };



            // Parsing fails with an exception for a host name or invalid address, before any
            // request is made.
            var endpoint = new IPEndPoint(IPAddress.Parse(snmpClient.GetHost()), snmpClient.GetPort());
            
            var values = new Dictionary<string, string>();

            // Retrieve all OIDs
            foreach (var oid in oidsToGet)
            {
                try
                {
                    // Requests run sequentially, so a station that answers nothing can take up to
                    // the timeout once for each of the fifteen objects.
                    var response = await Task.Run(() => Lextm.SharpSnmpLib.Messaging.Messenger.Get(
                        Lextm.SharpSnmpLib.VersionCode.V1,
                        endpoint,
                        new Lextm.SharpSnmpLib.OctetString(snmpClient.GetCommunity()),
                        new List<Lextm.SharpSnmpLib.Variable> { new Lextm.SharpSnmpLib.Variable(new Lextm.SharpSnmpLib.ObjectIdentifier(oid)) },
                        snmpClient.GetTimeout()));

                    if (response != null && response.Count > 0)
                    {
                        values[oid] = response[0].Data.ToString();
                        Logger.Info($"NTCP1204: OID {oid} returned: {response[0].Data}");
                    }
                    else
                    {
                        Logger.Warn($"NTCP1204: No response for OID {oid}");
                    }
                }
                catch (Exception ex)
                {
                    // NoSuchName means the station lacks this object; other failures are also only
                    // logged, so neither stops the remaining reads.
                    if (ex.Message.Contains("NoSuchName"))
                    {
                        Logger.Warn($"NTCP1204: NoSuchName error for OID {oid}: {ex.Message}");
                        continue;
                    }
                    Logger.Warn($"NTCP1204: Error retrieving OID {oid}: {ex.Message}");
                }
            }

            // An empty result means no object answered at all; a partial answer still produces a
            // status line with just the values that came back.
            if (values.Count == 0)
            {
                return "NTCP1204 Status: No sensor data available";
            }

            // Values are printed as the raw SNMP data text, with no unit conversion or scaling.
            return "NTCP1204 Status: " + string.Join("; ", values.Select(kv =>
            {
                var friendlyName = friendlyNames.ContainsKey(kv.Key) ? friendlyNames[kv.Key] : kv.Key;
                return $"{friendlyName} ({kv.Key})={kv.Value}";
            }));
        }


        public async Task<Dictionary<string, string>> GetParametersValues(
            ISnmpLextmClientNtcip snmpClient,
            string ip)
        {
            // Only the site description is collected here; the wider sensor set is read solely by
            // GetEssStatusNotes.
            var oidsToGet = new List<string>
            {
                "1.3.6.1.4.1.1206.4.2.5.2.1.2.0",  // Site Description
            };

            var endpoint = new IPEndPoint(IPAddress.Parse(snmpClient.GetHost()), snmpClient.GetPort());
            var values = new Dictionary<string, string>();

            // Retrieve all OIDs
            foreach (var oid in oidsToGet)
            {
                try
                {
                    var response = await Task.Run(() => Lextm.SharpSnmpLib.Messaging.Messenger.Get(
                        Lextm.SharpSnmpLib.VersionCode.V1,
                        endpoint,
                        new Lextm.SharpSnmpLib.OctetString(snmpClient.GetCommunity()),
                        new List<Lextm.SharpSnmpLib.Variable> { new Lextm.SharpSnmpLib.Variable(new Lextm.SharpSnmpLib.ObjectIdentifier(oid)) },
                        snmpClient.GetTimeout()));

                    if (response != null && response.Count > 0)
                    {
                        values[oid] = response[0].Data.ToString();
                        Logger.Info($"NTCP1204: OID {oid} returned: {response[0].Data}");
                    }
                    else
                    {
                        Logger.Warn($"NTCP1204: No response for OID {oid}");
                    }
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("NoSuchName"))
                    {
                        Logger.Warn($"NTCP1204: NoSuchName error for OID {oid}: {ex.Message}");
                        continue;
                    }
                    Logger.Warn($"NTCP1204: Error retrieving OID {oid}: {ex.Message}");
                }
            }

            // Map OID to human readable names
            var oidToFriendlyName = new Dictionary<string, string>
            {
                { "1.3.6.1.4.1.1206.4.2.5.2.1.2.0", "Site Description" },
            };

            // Map values using friendly names where available
            var results = new Dictionary<string, string>();
            // An OID without a friendly name keeps its OID as the key; a site description the
            // station does not return gives an empty dictionary.
            foreach (var kv in values)
            {
                if (oidToFriendlyName.ContainsKey(kv.Key))
                {
                    results[oidToFriendlyName[kv.Key]] = kv.Value;
                }
                else
                {
                    results[kv.Key] = kv.Value;
                }
            }

            return results;
        }
    }
}
