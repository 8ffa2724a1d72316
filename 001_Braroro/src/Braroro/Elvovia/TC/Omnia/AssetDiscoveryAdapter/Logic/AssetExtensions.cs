using System.Linq;
using Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient;
using Braroro.Elvovia.TC.Libs.DataModels;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Loggic;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic
{
    /// <summary>
    /// A detection unit's SNMP connection and protocol, read from its parameters.
    /// </summary>
    internal static class AssetExtensions
    {
        /// <summary>
        /// The unit's SNMP client config: its address and SNMP port, with the connection block's
        /// community, timeout, retry, max repetitions and first version.
        /// </summary>
        public static ISnmpClientLextmConfiguration GetAssetConnection(this Asset asset, IConnectionConfig config)
        {
            return StatusMapExtensions.BuildSnmpClientConfig(
                asset.GetParameter(ConstantsParameter.AddressKey)?.ToString(),
                int.Parse(asset.GetParameter(ConstantsParameter.PortKey)?.ToString()),
                config.Community,
                config.Timeout,
                config.Retry,
                config.MaxRepetitions,
                config.Versions.FirstOrDefault());
        }

        public static bool IsNtcip1203DetectionUnit(this Asset asset) => asset.HasProtocol("NTCIP_1203");

        public static bool IsNtcip1204DetectionUnit(this Asset asset) => asset.HasProtocol("NTCIP_1204");

        public static bool IsNtcip1209DetectionUnit(this Asset asset) => asset.HasProtocol(ConstantsParameter.ProtocolValue);

        private static bool HasProtocol(this Asset asset, string protocol)
        {
            return asset.GetParameter(ConstantsParameter.ProtocolKey)?.ToString() == protocol;
        }
    }
}
