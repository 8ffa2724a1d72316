namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;
    using Braroro.Elvovia.TC.AssetDiscoveryAdapter.Snmp.SnmpModels;
    using Braroro.Elvovia.TC.Libs.Abstractions.Logging;
    using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp;
    using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp.Enums;

    /// <summary>
    /// NTCIP 1203 (dynamic message sign) device handling
    /// </summary>
    public class NTCIP1203 : INTCIP1203
    {
        /// <summary>
        /// initializes a new instance of the <see cref="NTCIP1203"/> class
        /// </summary>
        public NTCIP1203()
        {
        }

        /// <summary>
        /// This function retrieves the Ntcip1203SystemStatus enum
        /// </summary>
        /// <param name="snmpClient">The Snmp client used to retrieve the system status.</param>
        /// <param name="ip">The IP address of the device</param>
        /// <returns>A Task with a boolean value which indicates whether
        /// the device is a DMS or not</returns>
        public async Task<bool> CheckDevice(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            // Any status other than NotAnswered counts as a sign, so a device reporting an error
            // status is still detected as a DMS.
            if (snmpClient.Get1203SystemStatus() != Enums.WellKnownVariableMessageSignStatusType.NotAnswered)
            {
                return true; 
            }

            return false;
        }

        /// <summary>
        /// This function retrieves the NTCIP 1203 DMS sensor zone parameters
        /// </summary>
        /// <param name="snmpClient">The SNMP client used for communication</param>
        /// <param name="ip">The IP address of the device (not used in this case)</param>
        /// <returns>A task containing the sensor zone parameters as a string</returns>
        public async Task<string> GetDeviceParameters(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            var sensorZones = snmpClient.GetAll1203SensorZones();
            // A null zone list yields "Unknown"; an empty list yields an empty string, since
            // string.Join over nothing returns "".
            return sensorZones != null 
                ? string.Join(";", sensorZones.Select(z => z.ToString())) 
                : "Unknown";
        }

       /// <summary>
       /// Reads the error, brightness and cabinet temperature objects one at a time with SNMP v1
       /// and builds a single status line; every object except shortErrorStatus may be missing and
       /// then counts as 0.
       /// </summary>
       public string GetDmsStatusNotes(ISnmpLextmClientNtcip snmpClient, string ip)
        {
            // List of OIDs to retrieve:
            // - shortErrorStatus
            // - dmsIllumControl (brightness control mode)
            // - dmsIllumManLevel (manual brightness level)
            // - dmsIllumBrightLevelStatus (current brightness level)
            // - CabTemp: 1.3.6.1.4.1.1206.4.2.6.7.3.1.5.3.1
            var oidsToGet = new List<string>
            {
                Mibs.strOID_shortErrorStatus,
                Mibs.strOID_dmsIllumControl,
                Mibs.strOID_dmsIllumManLevel,
                Mibs.strOID_dmsIllumBrightLevelStatus,
                OIDLibrary.auxIOv2PortValue
            };

            // IPAddress.Parse throws on a host name or malformed address, and this happens before
            // any request is sent.
            var endpoint = new IPEndPoint(IPAddress.Parse(snmpClient.GetHost()), snmpClient.GetPort());
           
            var results = new Dictionary<string, string>();

            foreach (var oid in oidsToGet)
            {
                try
                {
                    // This call is synchronous, so the calling thread blocks for up to the client
                    // timeout once per object.
                    var response = Lextm.SharpSnmpLib.Messaging.Messenger.Get(
                        Lextm.SharpSnmpLib.VersionCode.V1,
                        endpoint,
                        new Lextm.SharpSnmpLib.OctetString(snmpClient.GetCommunity()),
                        new List<Lextm.SharpSnmpLib.Variable> { new Lextm.SharpSnmpLib.Variable(new Lextm.SharpSnmpLib.ObjectIdentifier(oid)) },
                        snmpClient.GetTimeout());
                    if (response != null && response.Count > 0)
                    {
                        results[oid] = response[0].Data.ToString();
                        Logger.Info($"OID {oid} returned: {response[0].Data}");
                    }
                    else
                    {
                        Logger.Warn($"No response for OID {oid}");
                    }
                }
                catch (Exception ex)
                {
                    // A NoSuchName failure only means the sign lacks this object; it is logged and
                    // the loop moves on, leaving that key out of results.
                    if (ex.Message.Contains("NoSuchName"))
                    {
                        Logger.Warn($"NoSuchName error for OID {oid}: {ex.Message}");
                        continue;
                    }
                    Logger.Warn($"Error retrieving OID {oid}: {ex.Message}");
                }
            }

            // Parse the shortErrorStatus value
            if (!results.ContainsKey(Mibs.strOID_shortErrorStatus))
            {
                return "DMS Status: ShortErrorStatus not available";
            }

            // shortErrorStatus is the only required value; without it, or if it is not an integer,
            // the method returns early and skips every flag.
            int shortErrorStatusInt = 0;
            if (!int.TryParse(results[Mibs.strOID_shortErrorStatus], out shortErrorStatusInt))
            {
                return "DMS Status: Unable to parse short error status";
            }

            // Extract error flags from ShortErrorStatus
            bool commError = (shortErrorStatusInt & 0x02) != 0;
            // Each flag tests one bit, e.g. a status of 0x2020 (8224) sets pixelError and doorOpen
            // and leaves the rest false.
            bool attachedDeviceError = (shortErrorStatusInt & 0x08) != 0;
            bool lampError = (shortErrorStatusInt & 0x10) != 0;
            bool pixelError = (shortErrorStatusInt & 0x20) != 0;
            bool photocellError = (shortErrorStatusInt & 0x40) != 0;
            bool messageError = (shortErrorStatusInt & 0x80) != 0;
            bool controllerError = (shortErrorStatusInt & 0x100) != 0;
            bool tempWarning = (shortErrorStatusInt & 0x200) != 0;
            bool climateControlErr = (shortErrorStatusInt & 0x400) != 0;
            bool tempCriticalErr = (shortErrorStatusInt & 0x800) != 0;
            bool drumRotorErr = (shortErrorStatusInt & 0x1000) != 0;
            bool doorOpen = (shortErrorStatusInt & 0x2000) != 0;
            bool humidityWarn = (shortErrorStatusInt & 0x4000) != 0;

            // Parse brightness control mode value.
            // dmsBrightnessControlMode: 2 = auto, anything else = manual.
            int ctrlMode = 0;
            if (results.ContainsKey(Mibs.strOID_dmsIllumControl))
            {
                int.TryParse(results[Mibs.strOID_dmsIllumControl], out ctrlMode);
            }

            // Unified logic for BrightnessAutoMode and Brightness values:
            // - If brightnessMode is 2 (auto mode), then:
            //      BrightnessAutoMode = 1 and Brightness comes from dmsIllumBrightLevelStatus
            // - Otherwise (manual mode):
            //      BrightnessAutoMode = 0 and Brightness comes from dmsIllumManLevel
            int brightnessAutoMode = 0;
            int brightnessValue = 0;
            int manualBrightness = 0;
            int brightLevelStatus = 0;
            // A missing or unparsable brightness value leaves the level at 0, so a reported
            // Brightness=0 may mean "not read" rather than dark.
            int.TryParse(results.ContainsKey(Mibs.strOID_dmsIllumManLevel) ? results[Mibs.strOID_dmsIllumManLevel] : "0", out manualBrightness);
            int.TryParse(results.ContainsKey(Mibs.strOID_dmsIllumBrightLevelStatus) ? results[Mibs.strOID_dmsIllumBrightLevelStatus] : "0", out brightLevelStatus);
            // Only a mode value of 2 selects the current level; a missing or unparsable mode stays
            // 0 and falls through to the manual level.
            if (ctrlMode == 2)
            {
                brightnessAutoMode = 1;
                brightnessValue = brightLevelStatus;
            }
            else
            {
                brightnessAutoMode = 0;
                brightnessValue = manualBrightness;
            }
                  
            // Parse heating status (CabTemp: 1.3.6.1.4.1.1206.4.2.6.7.3.1.5.3.1)
            int cabTemp = 0;
            int.TryParse(results.ContainsKey(OIDLibrary.auxIOv2PortValue) ? results[OIDLibrary.auxIOv2PortValue] : "0", out cabTemp);

            // Heating is reported as on only when the cabinet temperature value is exactly 12; any
            // other reading, including a missing one, gives "0".
            string heatingStatus = cabTemp == 12 ? "1" : "0";

            // Door status is taken from the door open bit of ShortErrorStatus.
            string doorStatus = doorOpen ? "OPEN" : "CLOSED";


            // Door state comes from bit 0x2000 of shortErrorStatus, not from a separate door
            // object.
            return $"DMS Status: ShortErrorStatus={shortErrorStatusInt}; " +
                   $"BrightnessAutoMode={brightnessAutoMode}; " +
                   $"Brightness={brightnessValue}; " +
                   $"Heating={heatingStatus}; " +
                   $"DoorStatus={doorStatus}; " +
                   $"Errors: CommError={(commError ? "Yes" : "No")}, AttachedDevError={(attachedDeviceError ? "Yes" : "No")}, LampError={(lampError ? "Yes" : "No")}, PixelError={(pixelError ? "Yes" : "No")}, PhotocellError={(photocellError ? "Yes" : "No")}, MsgError={(messageError ? "Yes" : "No")}, CtrlError={(controllerError ? "Yes" : "No")}, TempWarn={(tempWarning ? "Yes" : "No")}, ClimateCtrlErr={(climateControlErr ? "Yes" : "No")}, CritTempErr={(tempCriticalErr ? "Yes" : "No")}, DrumRotorErr={(drumRotorErr ? "Yes" : "No")}, HumidityWarn={(humidityWarn ? "Yes" : "No")}";
        }

        /// <summary>
        /// Retrieves a dictionary of parameter objectId and their corresponding values from the Ntcip1203 device
        /// </summary>
        /// <param name="snmpClient">The SNMP client used to communicate with the device</param>
        /// <param name="ip">The IP address of the device</param>
        /// <returns>A dictionary containing parameter names and their values</returns>
        public async Task<Dictionary<string, string>> GetParametersValues(
            ISnmpLextmClientNtcip snmpClient,
            string ip)
        {
            // Both objects are read as single scalars with the .0 instance suffix.
            var oidsToGet = new List<string>
            {
                Mibs.strOID_getSignMaxHeight,

                Mibs.strOID_getSignMaxWidth,
            };

            var endpoint = new IPEndPoint(IPAddress.Parse(snmpClient.GetHost()), snmpClient.GetPort());
            var values = new Dictionary<string, string>();

            foreach (var oid in oidsToGet)
            {
                try
                {
                    // Task.Run moves the blocking SNMP call off the caller's thread; the objects
                    // are still fetched one after another.
                    var response = await Task.Run(() => Lextm.SharpSnmpLib.Messaging.Messenger.Get(
                        Lextm.SharpSnmpLib.VersionCode.V1,
                        endpoint,
                        new Lextm.SharpSnmpLib.OctetString(snmpClient.GetCommunity()),
                        new List<Lextm.SharpSnmpLib.Variable> { new Lextm.SharpSnmpLib.Variable(new Lextm.SharpSnmpLib.ObjectIdentifier(oid)) },
                        snmpClient.GetTimeout()));

                    if (response != null && response.Count > 0)
                    {
                        values[oid] = response[0].Data.ToString();
                        Logger.Info($"NTCP1203: OID {oid} returned: {response[0].Data}");
                    }
                    else
                    {
                        Logger.Warn($"NTCP1203: No response for OID {oid}");
                    }
                }
                catch (Exception ex)
                {
                    // Objects the sign does not support are simply absent from the returned
                    // dictionary rather than present with an empty value.
                    if (ex.Message.Contains("NoSuchName"))
                    {
                        Logger.Warn($"NTCP1203: NoSuchName error for OID {oid}: {ex.Message}");
                        continue;
                    }
                    Logger.Warn($"NTCP1203: Error retrieving OID {oid}: {ex.Message}");
                }
            }

            // Map OID to human readable names
            var oidToFriendlyName = new Dictionary<string, string>
            {
                { Mibs.strOID_getSignMaxHeight, "Sign Maximum Height" },
                { Mibs.strOID_getSignMaxWidth, "Sign Maximum Width" },
            };

            // Map values using friendly names where available
            var results = new Dictionary<string, string>();
            // Keys are renamed to friendly names where known; an OID with no friendly name keeps
            // the OID itself as its key.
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
