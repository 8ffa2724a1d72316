/*
 * Holds detectors-cache settings bound from the DetectorsCache section; the write-only
 * SystemUIDRaw setter turns a comma-separated string into the SystemUID list.
 */
using Braroro.Elvovia.TC.Libs.Abstractions.Config;
using System.Collections.Generic;
using System.Linq;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config
{
    [ConfigSection("DetectorsCache")]
    public class DetectorsCacheConfig : IDetectorsCacheConfig
    {
        /// <inheritdoc />
        public bool EnableAdapterCache { get; set; }
        /// <inheritdoc />
        public string DeviceType { get; set; }
        /// <summary>
        /// Raw string comma-separated from appsettings (not used by adapter logic)
        /// </summary>
        public string SystemUIDRaw
        {
            // Example: " a , ,b" becomes ["a","b"], since pieces are trimmed and blanks dropped;
            // null gives an empty list, and whichever of SystemUIDRaw and SystemUID is set last
            // wins.
            set => SystemUID = value?.Split(',')
                .Select(uid => uid.Trim())
                .Where(uid => !string.IsNullOrEmpty(uid))
                .ToList() ?? new List<string>();
        }
        /// <inheritdoc />
        public List<string> SystemUID { get; set; } = new List<string>();
    }
}
