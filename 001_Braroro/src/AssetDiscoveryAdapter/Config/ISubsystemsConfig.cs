/*
 * Contract exposing a settable list of per-subsystem configuration entries.
 */
using System.Collections.Generic;

namespace AssetDiscoveryAdapter.Config
{
    public interface ISubsystemsConfig
    {
        List<SubsystemConfig> SubsystemConfig { get; set; }
    }
}
