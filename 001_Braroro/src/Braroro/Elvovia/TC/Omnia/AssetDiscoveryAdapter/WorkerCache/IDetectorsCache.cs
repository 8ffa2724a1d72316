/*
 * Declares a cache of Asset objects that can load all of them into a string-keyed dictionary or
 * look one up by IP.
 */
using Braroro.Elvovia.TC.Libs.DataModels;
using System.Collections.Generic;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.WorkerCache
{
    public interface IDetectorsCache
    {
        Dictionary<string, Asset> LoadAssets();

        Asset GetAssetByIp(string ip);
    }
}
