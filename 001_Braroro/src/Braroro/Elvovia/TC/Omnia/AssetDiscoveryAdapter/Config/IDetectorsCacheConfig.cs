/*
 * Read-only view of detectors-cache settings: the cache switch, the device type and the system UID
 * list.
 */
using System.Collections.Generic;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config
{
    public interface IDetectorsCacheConfig
    {
        bool EnableAdapterCache { get; }

        string DeviceType { get; }

        List<string> SystemUID { get; }
    }
}
