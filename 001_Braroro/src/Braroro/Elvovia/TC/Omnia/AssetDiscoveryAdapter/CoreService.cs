/*
 * Hosted service that, when enabled, loads the detectors cache and starts a periodic timer, and on
 * request scans an IPv4 address range for traffic devices. Each address is pinged first, and
 * unreachable ones are recorded and skipped. A reachable address found in the cache, when external
 * test mode is off, is queried over SNMP through the status map's detection unit, with the NTCIP
 * 1203, 1204 or 1209 helper chosen by the name its system GUID maps to. Other reachable addresses
 * are probed with each protocol's configured ports and versions until one answers. Each address
 * that completes adds exactly one result, in address order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Braroro.Elvovia.TC.Libs.Abstractions.Config;
using Braroro.Elvovia.TC.Libs.Abstractions.ServiceHosting;
using Braroro.Elvovia.TC.Libs.Abstractions.Logging;
using System.Threading;
using Braroro.Elvovia.TC.Libs.StatusMap;
using Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient;
using Braroro.Elvovia.TC.Libs.DataModels;
using Braroro.Elvovia.TC.Libs.DataModels.Lib;
using System.Net.NetworkInformation;
using System.Net;
using System.Buffers.Binary;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Data;
using Braroro.Elvovia.Libs.DependencyInjection;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp.SnmpModels;
using static Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp.Enums.Enums;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config;
using AssetDiscoveryAdapter.Config;
namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter
{
    public class CoreService : HostedServiceBase
    {
        private readonly IStatusMap _statusMap;
        private readonly WorkerCache.IDetectorsCache detectorsCache;
        /// <summary>
        /// Supplies Enabled, Timer and ExternalTest, plus the three per-protocol connection configs
        /// that TryProtocols probes in turn.
        /// </summary>
        private readonly IAdapterConfig config;
        private readonly INTCIP1203 _ntcip1203;
        private readonly INTCIP1204 _ntcip1204;
        private readonly INTCIP1209 _ntcip1209;
        private readonly IDependencyResolver dependencyResolver;
        /// <summary>
        /// Default connection settings passed to the status map when it looks up the detection unit
        /// and connection for a cached asset.
        /// </summary>
        private readonly IConnectionConfig connectionConfig;
        /// <summary>
        /// Maps subsystem GUIDs to display names; read only through
        /// GetSubSystemNameByDeviceSystemUid.
        /// </summary>
        private readonly ISubsystemsConfig subSystemConfig;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException during
        /// construction.
        /// </summary>
        public CoreService(IStatusMap statusMap,
        IConnectionConfig connectionParameters,
        WorkerCache.IDetectorsCache detectorsCache,
        IAdapterConfig config,
        INTCIP1203 ntcip1203,
        INTCIP1204 ntcip1204,
        INTCIP1209 ntcip1209,
        IDependencyResolver dependencyResolver,
        ISubsystemsConfig subSystemConfig)
        {
            this._statusMap = statusMap ?? throw new ArgumentNullException(nameof(statusMap));
            this.connectionConfig = connectionParameters ?? throw new ArgumentNullException(nameof(connectionParameters));
            this.detectorsCache = detectorsCache ?? throw new ArgumentNullException(nameof(detectorsCache));
            this.config = config ?? throw new ArgumentNullException(nameof(config));
            this._ntcip1203 = ntcip1203 ?? throw new ArgumentNullException(nameof(ntcip1203));
            this._ntcip1204 = ntcip1204 ?? throw new ArgumentNullException(nameof(ntcip1204));
            this._ntcip1209 = ntcip1209 ?? throw new ArgumentNullException(nameof(ntcip1209));
            this.dependencyResolver = dependencyResolver ?? throw new ArgumentNullException(nameof(dependencyResolver));
            this.subSystemConfig = subSystemConfig ?? throw new ArgumentNullException(nameof(subSystemConfig));
        }

        /// <summary>
        /// The cache is loaded before the timer starts, and DiscoverAssetsAsync reads that cache
        /// through GetAssetByIp; when the service is disabled, neither step runs here.
        /// </summary>
        protected override Task ExecuteAsync(CancellationToken cancellationToken)
        {
            // Check if the service is enabled in the configuration
            if (!config.Enabled)
            {
                // Exit early if the service is disabled
                return Task.CompletedTask;
            }

            // Load asset configurations from the cache
            this.detectorsCache.LoadAssets();

            // Start the timer for periodic execution
            this.StartTimer(this.config.Timer);

            // Log execution status
            Logger.Info("CoreService execution completed.");

            // Indicate asynchronous completion
            return Task.CompletedTask;
        }
        /// <summary>
        /// Addresses are handled one at a time and each await finishes before the next address
        /// starts, so an unreachable address can add up to the 1000 ms ping timeout to the total
        /// run time.
        /// </summary>
        public async Task<List<AssetDiscoveryResult>> DiscoverAssetsAsync(string ipRangeFrom, string ipRangeTo, string deviceType)
        {
            Logger.Info($"Starting Asset Discovery: IP Range [{ipRangeFrom} - {ipRangeTo}], Device Type: {deviceType ?? "Any"}");
            var results = new List<AssetDiscoveryResult>();
            // A malformed start or end address throws here, before any ping is sent, and the whole
            // call fails.
            var ipList = GenerateIpList(ipRangeFrom, ipRangeTo);

            foreach (var ip in ipList)
            {
                Logger.Info($"Checking ICMP reachability for {ip}...");
                // A ping failure and a ping exception are both reported as Not Reachable, and no
                // SNMP is attempted for that address.
                var isReachable = await this.PingDevice(ip);
                if (!isReachable)
                {
                    results.Add(new AssetDiscoveryResult(ip, "Not Reachable"));
                    continue;
                }

                Logger.Info($"{ip} is reachable. Checking OMNIA configuration...");
                var currentAsset = detectorsCache.GetAssetByIp(ip); // Check OMNIA's config file
                // With ExternalTest on, even cached assets skip this branch and go through
                // protocol probing.
                if ((currentAsset != null) && (!config.ExternalTest))
                {
                    Logger.Info($"{ip} is configured in OMNIA. Retrieving detection unit and connection...");

                    // These defaults stay in place when the subsystem name matches no case below,
                    // so the result reports False with null parameters and a note built only from
                    // the detection unit's parameters.
                    SystemSensorStatus status = SystemSensorStatus.NotReachable;
                    WellKnownVariableMessageSignStatusType messageSignStatus1203 = WellKnownVariableMessageSignStatusType.NoInfo;
                    bool isUp = false;
                    SensorZoneEntry[] sensorZones = null;
                    var dmsStatusNote = "";
                    Dictionary<string, string> deviceParameters = null;

                    // use status map to get the first detection unit and connection
                    var (detectionUnit, connectionConfig) = _statusMap.GetDetectionUnitConnection(ip, this.connectionConfig);

                    // Without a detection unit the asset is treated as unconfigured and goes
                    // through protocol probing below.
                    if (detectionUnit != null)
                    {
                        var snmpClient = CreateSnmpClient(connectionConfig);
                        // Spaces are removed and the name is uppercased, so "Stuttgart M64
                        // Instance 1" matches STUTTGARTM64INSTANCE1; an unmatched GUID gives
                        // "Unknown", which matches no case.
                        switch (this.GetSubSystemNameByDeviceSystemUid(currentAsset.SystemUid.ToUpperInvariant()).Replace(" ", String.Empty).ToUpperInvariant())
                        {
                            case "DMS":
                                messageSignStatus1203 = snmpClient.Get1203SystemStatus();
                                isUp = messageSignStatus1203.IsDMSUp();
                                deviceParameters = await _ntcip1203.GetParametersValues(snmpClient, ip);
                                dmsStatusNote = _ntcip1203.GetDmsStatusNotes(snmpClient, ip);
                                break;
                            case "SENSYSNETWORKS":
                                status = snmpClient.Get1204SystemStatus();
                                isUp = status.IsUp();
                                deviceParameters = await _ntcip1204.GetParametersValues(snmpClient, ip);
                                dmsStatusNote = "DeviceParams: " + await _ntcip1204.GetDeviceParameters(snmpClient, ip);
                                break;
                            case "STUTTGART":
                                status = snmpClient.Get1209SystemStatus();
                                isUp = status.IsUp();
                                deviceParameters = await _ntcip1209.GetParametersValues(snmpClient, ip);
                                dmsStatusNote = "DeviceSensors: " + await _ntcip1209.GetDeviceParameters(snmpClient, ip);
                                break;
                            // Both M64 instance names run the same 1209 status, parameter and
                            // sensor queries as the plain Stuttgart case.
                            case "STUTTGARTM64INSTANCE1":
                                status = snmpClient.Get1209SystemStatus();
                                isUp = status.IsUp();
                                deviceParameters = await _ntcip1209.GetParametersValues(snmpClient, ip);
                                dmsStatusNote = "DeviceSensors: " + await _ntcip1209.GetDeviceParameters(snmpClient, ip);
                                break;
                            case "STUTTGARTM64INSTANCE2":
                                status = snmpClient.Get1209SystemStatus();
                                isUp = status.IsUp();
                                deviceParameters = await _ntcip1209.GetParametersValues(snmpClient, ip);
                                dmsStatusNote = "DeviceSensors: " + await _ntcip1209.GetDeviceParameters(snmpClient, ip);
                                break;
                        }
                        // Takes the value of the first parameter whose key is PROTOCOL_TYPE in any
                        // letter case; a missing key or a null value both give an empty string.
                        var protocolType = detectionUnit.Parameters
                            .Where(p => p.Key.Equals("PROTOCOL_TYPE", StringComparison.OrdinalIgnoreCase))
                            .Select(p => p.Value?.ToString() ?? string.Empty)
                            .FirstOrDefault() ?? string.Empty;

                        // Flattens every detection-unit parameter as KEY=VALUE joined by
                        // semicolons, e.g. "PROTOCOL_TYPE=1204;PORT=161".
                        var textDeviceParameters = string.Join(";", detectionUnit.Parameters.Select(p => $"{p.Key}={p.Value}"));
                        // expected senzorzones "Code:?,Period:?|Code:?,Period:?"
                        var textSensorZones = (sensorZones != null && sensorZones.Any())
                            ? string.Join("|", sensorZones.Select(z => $"Code:{z.Code},Period:{z.Period}"))
                            : string.Empty;

                        // Blank parts are dropped before joining, so "DeviceParams: x" plus
                        // "PROTOCOL_TYPE=1204" gives "DeviceParams: x; PROTOCOL_TYPE=1204", and an
                        // empty first part leaves only the parameter text.
                        dmsStatusNote = string.Join("; ", new[] { dmsStatusNote, textDeviceParameters }.Where(n => !string.IsNullOrWhiteSpace(n)));
                        if (!string.IsNullOrWhiteSpace(textSensorZones))
                        {
                            if (!string.IsNullOrWhiteSpace(dmsStatusNote))
                            {
                                dmsStatusNote += "; ";
                            }
                            dmsStatusNote += "SensorZones: " + textSensorZones;
                        }


                        // The up state is reported as the text "True" or "False".
                        var stringStatus = isUp ? "True" : "False";
                        // The subsystem name here is looked up from the detection unit's
                        // SystemUid, while the switch above used the cached asset's SystemUid.
                        results.Add(new AssetDiscoveryResult(ip, "Reachable", "Configured", this.GetSubSystemNameByDeviceSystemUid(detectionUnit.SystemUid), protocolType, stringStatus, deviceParameters, dmsStatusNote));
                        continue;
                    }
                    else
                    {
                        sensorZones = null;
                        deviceParameters = null;
                    }
                }

                // Unknown addresses reach this point, and so do cached ones that have no detection
                // unit or are skipped by external test mode.
                Logger.Info($"{ip} is NOT configured in OMNIA. Trying protocols...");
                // Device is not in the config, going further and detecting protocol/device_type
                await this.TryProtocols(ip, results);
            }

            Logger.Info($"Asset Discovery Completed.");
            return results;
        }

        /// <summary>
        /// Adds exactly one result for the address: the first protocol, port and version
        /// combination that CheckDevice accepts wins, and if none is accepted the result has a null
        /// protocol and subsystem, status False and empty details.
        /// </summary>
        private async Task TryProtocols(
            string ip,
            List<AssetDiscoveryResult> results)
        {
            string detectedProtocol = null;
            string subSystem = null;
            var protocolStatus = "No match"; // Default to "No match" if nothing succeeds
            var deviceDetails = "";
            Dictionary<string, string> deviceParameters = null;
            var failedAttemptNotes = new List<string>();
            // The fixed order means NTCIP 1203 is tried first, then 1204, then 1209, and a device
            // that answers an earlier protocol is never checked against a later one.
            var allConfigs = new List<IConnectionConfig> {
                this.config.Ntcip1203Connection,
                this.config.Ntcip1204Connection,
                this.config.Ntcip1209Connection
            };

            // Iterate over each protocol configuration.
            foreach (var connConfig in allConfigs)
            {
                // For each protocol, every port is tried with every version, so 2 ports and 2
                // versions give up to 4 attempts; an empty Ports or Versions array means that
                // protocol is not tried at all.
                foreach (var port in connConfig.Ports)
                {
                    foreach (var version in connConfig.Versions)
                    {
                        // Build a temporary config for this attempt using the current port and version.
                        var snmpClientConfig = StatusMapExtensions.BuildSnmpClientConfig(
                            ip,
                            port,
                            connConfig.Community,
                            connConfig.Timeout,
                            connConfig.Retry,
                            connConfig.MaxRepetitions,
                            version);

                        // Use the helper to create the SNMP client.
                        var snmpClient = CreateSnmpClient(snmpClientConfig);

                        Logger.Info($"Attempting {connConfig.GetType().Name} with Port: {port} and Version: {version}");
                        var attemptNote = $"Attempt: {connConfig.GetType().Name}, Port: {port}, Version: {version}; ";
                        bool checkResult = false;
                        if (connConfig is Ntcip1203ConnectionConfig)
                        {
                            checkResult = await this._ntcip1203.CheckDevice(snmpClient, ip);
                        }
                        else if (connConfig is Ntcip1204ConnectionConfig)
                        {
                            checkResult = await _ntcip1204.CheckDevice(snmpClient, ip);
                        }
                        else if (connConfig is Ntcip1209ConnectionConfig)
                        {
                            checkResult = await _ntcip1209.CheckDevice(snmpClient, ip);
                        }

                        // get device parameters if protocol is matching
                        if (checkResult)
                        {
                            deviceDetails = string.Empty;
                            // The matched protocol's helper gathers parameters from the same
                            // client that passed the check.
                            if (connConfig is Ntcip1203ConnectionConfig)
                            {
                                detectedProtocol = "NTCIP1203";
                                subSystem = "NTCIP_1203";
                                deviceParameters = await _ntcip1203.GetParametersValues(snmpClient, ip);
                                deviceDetails = this._ntcip1203.GetDmsStatusNotes(snmpClient, ip);
                            }
                            else if (connConfig is Ntcip1204ConnectionConfig)
                            {
                                detectedProtocol = "NTCIP1204";
                                subSystem = "NTCIP_1204";
                                deviceParameters = await _ntcip1204.GetParametersValues(snmpClient, ip);
                                deviceDetails = "DeviceParams: " + await _ntcip1204.GetDeviceParameters(snmpClient, ip);
                            }
                            else if (connConfig is Ntcip1209ConnectionConfig)
                            {
                                detectedProtocol = "NTCIP1209";
                                subSystem = "NTCIP_1209";
                                deviceParameters = await _ntcip1209.GetParametersValues(snmpClient, ip);
                                // For 1209, discovery stores the GetParametersDetails text without
                                // a prefix, unlike the configured path, which uses
                                // GetDeviceParameters with a "DeviceSensors: " prefix.
                                deviceDetails = await _ntcip1209.GetParametersDetails(snmpClient, ip);
                            }
                        }

                        // Only the version loop is left by this break; the OK status is checked
                        // again below to leave the port and protocol loops as well.
                        if (checkResult)
                        {
                            protocolStatus = "OK";
                            failedAttemptNotes.Clear();
                            // Exit the loops early as match is found.
                            break;
                        }
                        else
                        {
                            attemptNote += $"Result: Failed; ";
                            failedAttemptNotes.Add(attemptNote);
                        }
                    }

                    if (protocolStatus == "OK")
                    {
                        break;
                    }
                }

                if (protocolStatus == "OK")
                {
                    break;
                }
            }

            var stringStatus = protocolStatus == "OK" ? "True" : "False";
            // The result is marked Not Configured whether or not a protocol matched.
            results.Add(new AssetDiscoveryResult(ip, "Reachable", "Not Configured", detectedProtocol, subSystem, stringStatus, deviceParameters, deviceDetails));
        }

        /// <summary>
        /// The dependency resolver is asked for a client bound to these settings first; when the
        /// resolver is null or returns null, a client with a default circuit-breaker configuration
        /// is built directly.
        /// </summary>
        private ISnmpLextmClientNtcip CreateSnmpClient(ISnmpClientLextmConfiguration connectionConfig)
        {
            return
                this.dependencyResolver?.Resolve<ISnmpLextmClientNtcip>(
                    (typeof(ISnmpClientLextmConfiguration),
                        null,
                        connectionConfig)) ??
                new SnmpClientNtcip(new CircuitBreakerConfiguration(),connectionConfig);
        }

        /// <summary>
        /// Returns the Name of the first entry whose GUID equals systemUid, ignoring case, or
        /// "Unknown" when there are no entries or none match.
        /// </summary>
        private string GetSubSystemNameByDeviceSystemUid(string systemUid)
        {
            if (this.subSystemConfig?.SubsystemConfig != null && this.subSystemConfig.SubsystemConfig.Any())
            {
                var matchingSubsystem = subSystemConfig.SubsystemConfig.FirstOrDefault(x =>
                    x.GUID.Equals(systemUid, StringComparison.OrdinalIgnoreCase));

                if (matchingSubsystem != null)
                {
                    return matchingSubsystem.Name;
                }
            }

            return "Unknown";
        }
        /// <summary>
        /// Uses a 1000 ms timeout; any exception, such as a host name that cannot be resolved, is
        /// reported as unreachable instead of being thrown.
        /// </summary>
        private async Task<bool> PingDevice(string ipAddress)
        {
            using var ping = new Ping();
            try
            {
                var reply = await ping.SendPingAsync(ipAddress, 1000);
                return reply.Status == IPStatus.Success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// With no end address, only the start string is returned without being parsed; otherwise
        /// both addresses are read as big-endian 32-bit numbers and every address between them,
        /// inclusive, is listed.
        /// </summary>
        private List<string> GenerateIpList(string ipRangeFrom, string ipRangeTo)
        {
            var ipList = new List<string>();

            if (string.IsNullOrEmpty(ipRangeTo))
            {
                ipList.Add(ipRangeFrom);
                return ipList;
            }

            var from = BinaryPrimitives.ReadUInt32BigEndian(IPAddress.Parse(ipRangeFrom).GetAddressBytes());
            var to = BinaryPrimitives.ReadUInt32BigEndian(IPAddress.Parse(ipRangeTo).GetAddressBytes());

            for (long i = from; i <= to; i++)
            {
                ipList.Add($"{i >> 24 & 255}.{i >> 16 & 255}.{i >> 8 & 255}.{i & 255}");
            }

            return ipList;
        }
    }
}
