/*
 * Read-only view of the AssetDiscovery adapter settings: enable and external-test flags, timer
 * options, queue names and the NTCIP 1203, 1204 and 1209 connection blocks.
 */
using System.Collections.Generic;
using AssetDiscoveryAdapter.Config;
using Braroro.Elvovia.TC.Libs.Abstractions.Util;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config
{
    public interface IAdapterConfig
    {
        bool Enabled { get; }

        bool ExternalTest { get; }

        TimerOptions Timer { get; }

        List<string> Queues { get; }

        Ntcip1203ConnectionConfig Ntcip1203Connection { get; }

        Ntcip1204ConnectionConfig Ntcip1204Connection { get; }

        Ntcip1209ConnectionConfig Ntcip1209Connection { get; }
    }
}
