/*
 * Settable adapter settings behind IAdapterConfig: enable and external-test flags, timer options,
 * queue names and one SNMP connection block per NTCIP protocol.
 */
using System.Collections.Generic;
using AssetDiscoveryAdapter.Config;
using Braroro.Elvovia.TC.Libs.Abstractions.Config;
using Braroro.Elvovia.TC.Libs.Abstractions.Util;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config
{
    /// <summary>
    /// Ties this class to the AssetDiscovery configuration section.
    /// </summary>
    [ConfigSection("AssetDiscovery")]
    public class AdapterConfig : IAdapterConfig
    {
        /// <inheritdoc />
        public bool Enabled { get; set; }

        /// <inheritdoc />
        public bool ExternalTest { get; set; }

        /// <inheritdoc/>
        public TimerOptions Timer { get; set; }

        /// <inheritdoc />
        public List<string> Queues { get; set; }

        /// <summary>
        /// The three connection blocks have setters here but are read-only through IAdapterConfig.
        /// </summary>
        public Ntcip1203ConnectionConfig Ntcip1203Connection { get;set; }

        public Ntcip1204ConnectionConfig Ntcip1204Connection { get; set; }

        public Ntcip1209ConnectionConfig Ntcip1209Connection { get; set; }
    }
}
