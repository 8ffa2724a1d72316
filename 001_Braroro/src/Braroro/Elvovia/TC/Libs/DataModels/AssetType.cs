namespace Braroro.Elvovia.TC.Libs.DataModels
{
    /// <summary>
    /// The kinds of asset the status map holds.
    /// </summary>
    public enum AssetType
    {
        ElectronicPlate,
        PlateSpottingCamera,
        RadarDetector,
        DetectionUnit,
        Detector
    }

    /// <summary>
    /// Whether an asset is a device or a logical record.
    /// </summary>
    public enum AssetCategoryType
    {
        Physical,
        Logical
    }
}
