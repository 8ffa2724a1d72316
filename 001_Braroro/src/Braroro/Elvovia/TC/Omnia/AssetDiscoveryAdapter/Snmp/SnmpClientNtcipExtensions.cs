using System.Collections.Generic;
using System.Linq;
using Braroro.Elvovia.TC.AssetDiscoveryAdapter.Snmp.SnmpModels;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp.SnmpModels;
using static Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp.Enums.Enums;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp
{
    /// <summary>
    /// The NTCIP status and table reads, through the client's Get and GetNext (and so its
    /// retries).
    /// </summary>
    internal static class SnmpClientNtcipExtensions
    {
        // NTCIP 1204 essTypeofStation
        private const string EssTypeOfStation = "1.3.6.1.4.1.1206.4.2.5.1.2.1.0";

        // NTCIP 1209 sensorSystemStatus
        private const string SensorSystemStatus = "1.3.6.1.4.1.1206.4.2.4.1.2.0";

        // NTCIP 1209 sensorZoneTable
        private const string SensorZoneTable = "1.3.6.1.4.1.1206.4.2.4.1.5";

        // NTCIP 1203 dmsTempSensorTable, whose columns are Mibs.strOID_dmsTempSensor*
        private const string DmsTempSensorTable = "1.3.6.1.4.1.1206.4.2.3.9.7.36";

        /// <summary>
        /// The sign's shortErrorStatus; NotAnswered when it gives none.
        /// </summary>
        public static WellKnownVariableMessageSignStatusType Get1203SystemStatus(this ISnmpLextmClientNtcip snmpClient)
        {
            var value = snmpClient.GetValue(Mibs.strOID_shortErrorStatus);
            if (value == null)
            {
                return WellKnownVariableMessageSignStatusType.NotAnswered;
            }

            return int.TryParse(value.ToString(), out var status)
                ? (WellKnownVariableMessageSignStatusType)status
                : WellKnownVariableMessageSignStatusType.NoInfo;
        }

        /// <summary>
        /// A weather station has no status object: Ok when it gives its station type.
        /// </summary>
        public static SystemSensorStatus Get1204SystemStatus(this ISnmpLextmClientNtcip snmpClient)
        {
            return snmpClient.GetValue(EssTypeOfStation) != null ? SystemSensorStatus.Ok : SystemSensorStatus.NotReachable;
        }

        /// <summary>
        /// The sensor's sensorSystemStatus, other(1) .. pendingConfigError(8); NotReachable when it
        /// gives none.
        /// </summary>
        public static SystemSensorStatus Get1209SystemStatus(this ISnmpLextmClientNtcip snmpClient)
        {
            var value = snmpClient.GetValue(SensorSystemStatus);
            return int.TryParse(value?.ToString(), out var status) ? (SystemSensorStatus)status : SystemSensorStatus.NotReachable;
        }

        /// <summary>
        /// The rows of the sign's temperature sensor table, one "oid=value" per object.
        /// </summary>
        public static string[] GetAll1203SensorZones(this ISnmpLextmClientNtcip snmpClient) => snmpClient.Walk(DmsTempSensorTable);

        /// <summary>
        /// The rows of the sensor's zone table, one "oid=value" per object.
        /// </summary>
        public static string[] GetAll1209SensorZones(this ISnmpLextmClientNtcip snmpClient) => snmpClient.Walk(SensorZoneTable);

        public static bool IsDMSUp(this WellKnownVariableMessageSignStatusType status)
        {
            return status != WellKnownVariableMessageSignStatusType.NotAnswered && status != WellKnownVariableMessageSignStatusType.NoInfo;
        }

        public static bool IsUp(this SystemSensorStatus status)
        {
            return status == SystemSensorStatus.Ok;
        }

        private static object GetValue(this ISnmpLextmClientNtcip snmpClient, string oid)
        {
            snmpClient.SetOids(oid);
            var answer = snmpClient.Get();
            return answer != null && answer.TryGetValue(oid, out var value) ? value : null;
        }

        /// <summary>
        /// Walks a table with GetNext, at most MaxRepetitions steps; null when the device does not
        /// answer.
        /// </summary>
        private static string[] Walk(this ISnmpLextmClientNtcip snmpClient, string table)
        {
            var objects = new List<string>();
            var oid = table;
            for (var step = 0; step < snmpClient.GetMaxRepetitions(); step++)
            {
                snmpClient.SetOids(oid);
                var answer = snmpClient.GetNext();
                if (answer == null)
                {
                    return null;
                }

                var next = answer.FirstOrDefault();
                if (next.Key == null || !next.Key.StartsWith(table + "."))
                {
                    break;
                }

                objects.Add($"{next.Key}={next.Value}");
                oid = next.Key;
            }

            return objects.ToArray();
        }
    }
}
