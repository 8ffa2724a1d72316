using Braroro.Elvovia.TC.Libs.Abstractions.Config;
using Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config;

namespace AssetDiscoveryAdapter.Config
{
    /// <summary>
    /// Configuration class for the device connection settings
    /// /// </summary>
    [ConfigSection("Ntcip1204Connection")]
    public class Ntcip1204ConnectionConfig : IConnectionConfig
    {
        /// <summary>
        /// SNMP community string used for authentication and access control.
        /// </summary>
        public string Community { get; set; }

        /// <summary>
        /// Unique id for sub-system assigned to the device.
        /// </summary>
        public string SubSystemId { get; set; }

        /// <summary>
        /// List of SNMP versions to attempt. The client will try each version in order until one succeeds.
        /// </summary>
        public VersionCode[] Versions { get; set; }

        /// <summary>
        /// Number of retry attempts for SNMP requests in case of failures.
        /// </summary>
        public int Retry { get; set; }

        /// <summary>
        /// Array of ports to attempt. The client will try each port in order until one succeeds.
        /// </summary>
        public int[] Ports { get; set; }

        /// <summary>
        /// Timeout duration for SNMP requests in milliseconds.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Maximum repetitions allowed for SNMP walk operations to prevent infinite loops.
        /// </summary>
        public int MaxRepetitions { get; set; }

        /// <summary>
        /// Gets the default SNMP version to use if only one is needed.
        /// </summary>
        public VersionCode DefaultVersion =>
            (Versions is { Length: > 0 }) ? Versions[0] : VersionCode.V1;

        /// <summary>
        /// Gets the default SNMP port to use if only one is needed.
        /// </summary>
        public int DefaultPort => (Ports is { Length: > 0 }) ? Ports[0] : default;
    }
}
