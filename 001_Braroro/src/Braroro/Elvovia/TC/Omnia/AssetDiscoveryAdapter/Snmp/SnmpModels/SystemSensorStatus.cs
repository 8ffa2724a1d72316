/*
 * Defines the possible states of a sensor, from unreachable and healthy through configuration
 * changes and error conditions.
 */
namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp.SnmpModels
{
    internal enum SystemSensorStatus
    {
        /// <summary>
        /// First member, so it has value zero and is the enum's default.
        /// </summary>
        NotReachable,
        Other,
        Ok,
        Initializing,
        PendingConfigurationChange,
        ValidatingPendingConfiguration,
        DiagError,
        ActiveConfigError,
        PendingConfigError
    }
}
