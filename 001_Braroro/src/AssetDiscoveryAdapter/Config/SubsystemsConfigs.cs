/*
 * Binds the SubsystemsConfig section into a list of subsystem entries; CoreService compares a
 * device's system GUID with each entry's GUID, ignoring case, and uses the matching Name to choose
 * which NTCIP helper queries the device.
 */
using System.Collections.Generic;
using Braroro.Elvovia.TC.Libs.Abstractions.Config;

namespace AssetDiscoveryAdapter.Config
{
    public class SubsystemConfig
    {
        #region Properties
        public int SubSystemID { get; set; }
        public string Name { get; set; }
        public string ExternalID { get; set; }
        public string GUID { get; set; }
        public int Visible { get; set; }
        public int Deleted { get; set; }
        public string Address { get; set; }
        #endregion
    }

    /// <summary>
    /// Configuration class for the sub-systems settings
    /// /// </summary>
    [ConfigSection("SubsystemsConfig")]
    public class SubsystemsConfig : ISubsystemsConfig
    {

        /// <summary>
        /// Starts as an empty list, so lookups see no entries rather than null when nothing is
        /// assigned.
        /// </summary>
        public List<SubsystemConfig> SubsystemConfig { get; set; } = new List<SubsystemConfig>();
    }
}
