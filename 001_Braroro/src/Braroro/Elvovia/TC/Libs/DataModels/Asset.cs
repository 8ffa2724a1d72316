using System;
using System.Collections.Generic;
using System.Linq;

namespace Braroro.Elvovia.TC.Libs.DataModels
{
    /// <summary>
    /// A record of the status map: a device, a detection unit or a detector, with its parameters.
    /// </summary>
    public class Asset
    {
        /// <summary>
        /// The status map's numeric id; 0 for a new record.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The unique id.
        /// </summary>
        public string Uid { get; set; }

        /// <summary>
        /// The GUID of the subsystem the asset belongs to.
        /// </summary>
        public string SystemUid { get; set; }

        /// <summary>
        /// The asset's code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// The id the asset has in its subsystem.
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// What kind of asset it is.
        /// </summary>
        public AssetType Type { get; set; }

        /// <summary>
        /// Whether it is a physical or logical asset.
        /// </summary>
        public AssetCategoryType Category { get; set; }

        /// <summary>
        /// The description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The device type's id.
        /// </summary>
        public int DeviceTypeId { get; set; }

        /// <summary>
        /// When the record last changed.
        /// </summary>
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// The parameters, such as IP_ADDRESS, SNMP and PROTOCOL_TYPE.
        /// </summary>
        public List<AssetParameter> Parameters { get; set; } = new List<AssetParameter>();

        /// <summary>
        /// The value of the parameter with the given key, or null.
        /// </summary>
        public object GetParameter(string key)
        {
            return this.Parameters?.FirstOrDefault(p => p.Key == key)?.Value;
        }
    }
}
