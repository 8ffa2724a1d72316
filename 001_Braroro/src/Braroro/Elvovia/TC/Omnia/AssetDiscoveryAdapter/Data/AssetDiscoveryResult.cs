/*
 * Immutable record of one discovery outcome for an IP: all eight get-only properties are set once
 * in the full constructor, and the two-argument constructor chains to it, leaving every field
 * except IP and reachability null. DeviceParameter holds name-value pairs while DeviceDetails
 * holds a single string.
 */
using System.Collections.Generic;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Data
{
    public class AssetDiscoveryResult
    {
        public string IP { get; }
        public string ICMP_Reachability { get; }
        public string OMNIA_Config { get; }
        public string SubSystem { get; }
        public string DeviceProtocol { get; }
        public string ProtocolStatus { get; }
        public Dictionary<string, string> DeviceParameter { get; }
        public string DeviceDetails { get; }

        /// <summary>
        /// The result for an IP that was not probed further, such as one that does not answer ping.
        /// </summary>
        public AssetDiscoveryResult(string ip, string icmpReachability)
            : this(ip, icmpReachability, null, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Stores the arguments as given, with no validation or copying, so DeviceParameter is the
        /// caller's own dictionary instance and later changes to it show through this object.
        /// </summary>
        public AssetDiscoveryResult(
            string ip,
            string icmpReachability,
            string omniaConfig,
            string subSystem,
            string deviceProtocol,
            string protocolStatus,
            Dictionary<string, string> deviceParameter,
            string deviceDetails)
        {
            IP = ip;
            ICMP_Reachability = icmpReachability;
            OMNIA_Config = omniaConfig;
            SubSystem = subSystem;
            DeviceProtocol = deviceProtocol;
            ProtocolStatus = protocolStatus;
            DeviceParameter = deviceParameter;
            DeviceDetails = deviceDetails;
        }
    }
}
