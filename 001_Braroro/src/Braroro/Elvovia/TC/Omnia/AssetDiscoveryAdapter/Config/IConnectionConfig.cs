using Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config
{
    /// <summary>
    /// Common interface for SNMP connection configuration.
    /// </summary>
    public interface IConnectionConfig
    {
        /// <summary>
        /// Shared shape for the per-protocol SNMP connection blocks.
        /// </summary>
        string Community { get; }
        string SubSystemId { get; }
        /// <summary>
        /// Gets all SNMP protocol versions to try for connection.
        /// </summary>
        VersionCode[] Versions { get; }
        int Retry { get; }
        /// <summary>
        /// Gets all ports to try for SNMP connections.
        /// </summary>
        int[] Ports { get; }
        int Timeout { get; }
        int MaxRepetitions { get; }
    }
}
