namespace Braroro.Elvovia.TC.Libs.DataModels.Lib
{
    /// <summary>
    /// One sensor zone of a detection unit.
    /// </summary>
    public class SensorZoneEntry
    {
        /// <summary>
        /// The zone's code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// The zone's reporting period.
        /// </summary>
        public int Period { get; set; }
    }
}
