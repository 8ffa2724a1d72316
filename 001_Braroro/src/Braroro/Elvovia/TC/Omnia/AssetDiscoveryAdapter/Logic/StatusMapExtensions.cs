/*
 * Helpers that find detection units in a status map, pair each with an SNMP connection
 * configuration and build detector assets for them. Lookups read
 * statusMap.Asset.GetAll(AssetType.DetectionUnit) and pass each unit with the given
 * IConnectionConfig to GetAssetConnection. The three protocol variants differ only in their
 * filter. Detectors link back to their unit through an ExternalId of the form unit-number, which
 * CreateDetector writes and GetZoneDetector searches for.
 */
using System.Linq;
using Braroro.Elvovia.TC.Libs.Abstractions;
using Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient;
using Braroro.Elvovia.TC.Libs.Abstractions.Logging;
using Braroro.Elvovia.TC.Libs.StatusMap;
using Braroro.Elvovia.TC.Libs.DataModels;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config;
using System.Collections.Generic;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic
{
    /// <summary>
    /// Extension methods for <see cref="IStatusMap"/> to handle detection unit operations.
    /// </summary>
    internal static class StatusMapExtensions
    {
        /// <summary>
        /// Returns (null, null) and logs an error when either argument is null or when no detection
        /// unit has an IP_ADDRESS parameter whose text equals ip exactly; otherwise the first
        /// matching unit wins.
        /// </summary>
        public static (Asset, ISnmpClientLextmConfiguration) GetDetectionUnitConnection(this IStatusMap statusMap, string ip, IConnectionConfig config)
        {
            if (statusMap == null || config == null)
            {
                Logger.Error("StatusMap or ConnectionConfig is null!");
                return (null, null);
            }

            // The null-conditional skips units lacking IP_ADDRESS instead of throwing.
            var asset = statusMap.Asset.GetAll(AssetType.DetectionUnit)
                .FirstOrDefault(x => x.GetParameter("IP_ADDRESS")?.ToString() == ip);

            if (asset == null)
            {
                Logger.Error("Asset with IP " + ip + " not found.");
                return (null, null);
            }

            return (asset, asset.GetAssetConnection(config));
        }

        /// <summary>
        /// There is no null guard here, so statusMap must be non-null; when no unit passes
        /// IsNtcip1203DetectionUnit the result is an empty array. The 1204 and 1209 variants below
        /// have the same shape.
        /// </summary>
        public static (Asset, ISnmpClientLextmConfiguration)[] GetNtcip1203DetectionUnits(
            this IStatusMap statusMap, IConnectionConfig config)
        {
            return statusMap.Asset.GetAll(AssetType.DetectionUnit)
                .ToList()
                .Where(x => x.IsNtcip1203DetectionUnit())
                .Select(unit => (unit, unit.GetAssetConnection(config)))
                .ToArray();
        }

        public static (Asset, ISnmpClientLextmConfiguration)[] GetNtcip1204DetectionUnits(
            this IStatusMap statusMap, IConnectionConfig config)
        {
            return statusMap.Asset.GetAll(AssetType.DetectionUnit)
                .ToList()
                .Where(x => x.IsNtcip1204DetectionUnit())
                .Select(unit => (unit, unit.GetAssetConnection(config)))
                .ToArray();
        }

        public static (Asset, ISnmpClientLextmConfiguration)[] GetNtcip1209DetectionUnits(
            this IStatusMap statusMap, IConnectionConfig config)
        {
            return statusMap.Asset.GetAll(AssetType.DetectionUnit)
                .ToList()
                .Where(x => x.IsNtcip1209DetectionUnit())
                .Select(unit => (unit, unit.GetAssetConnection(config)))
                .ToArray();
        }

        /// <summary>
        /// Copies the arguments one to one into a new SnmpClientLextmConfiguration; it is not an
        /// extension method and checks no values.
        /// </summary>
        public static ISnmpClientLextmConfiguration BuildSnmpClientConfig(
            string ip,
            int port,
            string community,
            int timeout,
            int retry,
            int maxRepetitions,
            VersionCode version)
        {
            return new SnmpClientLextmConfiguration
            {
                Host = ip,
                Port = port,
                Community = community,
                Version = version,
                Timeout = timeout,
                Retry = retry,
                MaxRepetitions = maxRepetitions
            };
        }

        /// <summary>
        /// Example: externalId "DU7" and zone 3 look for "DU7-3", which is the ExternalId
        /// CreateDetector gives the detector made with count 3 for that unit; returns null when
        /// nothing matches.
        /// </summary>
        public static Asset GetZoneDetector(this IEnumerable<Asset> detectors, string externalId, int sensorZoneNumber)
        {
            string expectedExternalId = $"{externalId}-{sensorZoneNumber}";
            return detectors.FirstOrDefault(d => d.ExternalId == expectedExternalId);
        }

        /// <summary>
        /// Each call makes a new Uid and timestamp; count supplies Code, the ExternalId suffix and
        /// ProgressId, and DetectionUnitId holds the unit's Id.
        /// </summary>
        public static Asset CreateDetector(this Asset detectionUnit, int count, string systemUid, int detectorTypeId)
        {
            return new Asset
            {
                LastUpdate = Clock.Now,
                Uid = UidGenerator.New,
                SystemUid = systemUid,
                Code = count.ToString(),
                ExternalId = detectionUnit.ExternalId + "-" + count.ToString(),
                Type = AssetType.Detector,
                Category = AssetCategoryType.Logical,
                Description = string.Empty,
                DeviceTypeId = detectorTypeId,
                Parameters = new List<AssetParameter>
                {
                    new AssetParameter("DetectionUnitId", detectionUnit.Id),
                    new AssetParameter("ProgressId", count)
                },
                Id = 0
            };
        }

        /// <summary>
        /// Keeps the server detector's ExternalId, Uid, SystemUid, Code and Id, but rebuilds
        /// Parameters with only DetectionUnitId set to the given value, so ProgressId, DeviceTypeId
        /// and LastUpdate are not carried over.
        /// </summary>
        public static Asset RemoveDetector(this Asset serverDetector, int detectionUnit)
        {
            return new Asset
            {
                ExternalId = serverDetector.ExternalId,
                Uid = serverDetector.Uid,
                SystemUid = serverDetector.SystemUid,
                Code = serverDetector.Code,
                Type = AssetType.Detector,
                Category = AssetCategoryType.Logical,
                Description = string.Empty,
                Id = serverDetector.Id,
                Parameters = new List<AssetParameter>
                {
                    new AssetParameter("DetectionUnitId", detectionUnit)
                }
            };
        }
    }
}
