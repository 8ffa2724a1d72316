/*
 * Keeps an in-memory index of electronic plate, plate-spotting camera and radar detector assets,
 * keyed by Uid and read from the status map on first use. GetAssetByIp searches that index. The
 * Assets property loads it under lockObj and keeps it with no refresh.
 */
using Braroro.Elvovia.TC.Libs.DataModels;
using Braroro.Elvovia.TC.Libs.StatusMap;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.WorkerCache
{
    public class DetectorsCache: IDetectorsCache
    {
        protected readonly IStatusMap statusMap;
        protected readonly IDetectorsCacheConfig config;
        private readonly object lockObj = new object();
        private Dictionary<string, Asset> assets = null;
        /// <summary>
        /// Double-checked lock: the outer null test skips locking once loaded, and the inner one
        /// stops two threads from both loading. GetAssetByIp already holds lockObj when it reads
        /// this, which works because C# lock is reentrant.
        /// </summary>
        private Dictionary<string, Asset> Assets
        {
            get
            {
                if (assets == null)
                {
                    lock (lockObj)
                    {
                        if (assets == null)
                            assets = LoadAssets();
                    }
                }
                return assets;
            }
        }
        public DetectorsCache(IStatusMap statusMap, IDetectorsCacheConfig config)
        {
            this.statusMap = statusMap ?? throw new ArgumentNullException(nameof(statusMap));
            this.config = config ?? throw new ArgumentNullException(nameof(config));
        }
        public Asset GetAssetByIp(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
                throw new ArgumentException("IP address cannot be null or empty", nameof(ip));
            lock (lockObj)
            {
                // Linear scan comparing trimmed strings. A null parameter never matches, and when
                // several assets match, the first in dictionary order wins.
                return Assets.Values.FirstOrDefault(asset => asset.GetParameter("IP_ADDRESS")?.ToString().Trim() == ip.Trim());
            }
        }
        public Dictionary<string, Asset> LoadAssets()
        {
            // An empty cached dictionary does not count as loaded here. Only the Assets getter
            // stores the result.
            if (this.assets != null && this.assets.Values.Count() > 0)
                return this.assets;
            Asset[] electronicPlates = statusMap.Asset.GetAll(Elvovia.TC.Libs.DataModels.AssetType.ElectronicPlate);
            Asset[] plateSpottingCameras = statusMap.Asset.GetAll(Elvovia.TC.Libs.DataModels.AssetType.PlateSpottingCamera);
            Asset[] radarDetectors = statusMap.Asset.GetAll(Elvovia.TC.Libs.DataModels.AssetType.RadarDetector);
            var assetCombined = electronicPlates
                .Concat(plateSpottingCameras)
                .Concat(radarDetectors);
            // ToDictionary throws ArgumentException when two assets share a Uid, so a duplicate
            // across the three types stops the whole load.
            return assetCombined.ToDictionary(asset => asset.Uid, asset => asset);
        }
    }
}
