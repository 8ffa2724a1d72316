using Braroro.Elvovia.TC.Libs.DataModels;

namespace Braroro.Elvovia.TC.Libs.StatusMap
{
    /// <summary>
    /// The OMNIA status map: the assets the system knows.
    /// </summary>
    public interface IStatusMap
    {
        /// <summary>
        /// The status map's assets.
        /// </summary>
        IStatusMapAssets Asset { get; }
    }

    /// <summary>
    /// Reads the status map's assets.
    /// </summary>
    public interface IStatusMapAssets
    {
        /// <summary>
        /// All assets of the given type.
        /// </summary>
        Asset[] GetAll(AssetType type);
    }
}
