/*
 * Collects, as dotted strings, the SNMP object identifiers for sign status, messages, graphics,
 * sensors and illumination, all under 1.3.6.1.4.1.1206.4.2.3. Entries ending in .0 address single
 * scalar values. Entries without it name table columns, and a row index must be appended to them.
 * Entries ending in a dot are prefixes that take an index by plain concatenation. Nothing here
 * holds state or runs code.
 */
namespace Braroro.Elvovia.TC.AssetDiscoveryAdapter.Snmp.SnmpModels
{
    /// <summary>
    /// Every member is a const string, so the C# compiler copies each value into the calling code
    /// at build time; changing one means rebuilding that code. OIDLibrary repeats many of these
    /// values as its own constants, so an edit here does not reach it.
    /// </summary>
    public class Mibs
    {
        /// <summary>
        /// These are scalar instances: the trailing .0 is the SNMP instance suffix for a
        /// non-tabular object, so each can be requested as written.
        /// </summary>
        public const string strOID_shortErrorStatus = "1.3.6.1.4.1.1206.4.2.3.9.7.1.0";
        public const string strOID_dmsPowerNumRows = "1.3.6.1.4.1.1206.4.2.3.9.7.12.0";
        public const string strOID_dmsClimateCtrlNumRows = "1.3.6.1.4.1.1206.4.2.3.9.7.16.0";
        public const string strOID_dmsTempSensorNumRows = "1.3.6.1.4.1.1206.4.2.3.9.7.35.0";
        public const string strOID_dmsLightSensorNumRows = "1.3.6.1.4.1.1206.4.2.3.9.7.29.0";
        public const string strOID_dmsHumiditySensorNumRows = "1.3.6.1.4.1.1206.4.2.3.9.7.32.0";
        public const string strOID_dmsStatDoorOpen = "1.3.6.1.4.1.1206.4.2.3.9.6.0";
        public const string strOID_dmsIllumControl = "1.3.6.1.4.1.1206.4.2.3.7.1.0";
        public const string strOID_dmsIllumManLevel = "1.3.6.1.4.1.1206.4.2.3.7.6.0";
        public const string strOID_dmsIllumBrightLevelStatus = "1.3.6.1.4.1.1206.4.2.3.7.5.0";
        public const string strOID_dmsControlMode = "1.3.6.1.4.1.1206.4.2.3.6.1.0";
        public const string strOID_dmsControllerErrorStatus = "1.3.6.1.4.1.1206.4.2.3.9.7.10.0";


        /// <summary>
        /// This is strOID_dmsMessageMultiString followed by .5.1, and the next line extends
        /// strOID_dmsMessageRunTimePriority the same way, so both address one fixed table row
        /// rather than a whole column.
        /// </summary>
        public const string strOID_dmsMessageMultiStringCurrentBuffer = "1.3.6.1.4.1.1206.4.2.3.5.8.1.3.5.1";
        public const string strOID_dmsMessageRunTimePriorityCurrentBuffer = "1.3.6.1.4.1.1206.4.2.3.5.8.1.8.5.1";
        public const string strOID_dmsMessageTimeRemaining = "1.3.6.1.4.1.1206.4.2.3.6.4.0";

        public const string strOID_dmsFreeChangeableMemory = "1.3.6.1.4.1.1206.4.2.3.5.4.0";
        public const string strOID_dmsMaxChangeableMsg = "1.3.6.1.4.1.1206.4.2.3.5.3.0";
        public const string strOID_dmsNumPermanentMsg = "1.3.6.1.4.1.1206.4.2.3.5.1.0";
        /// <summary>
        /// These are message-table columns that share the 5.8.1 prefix and differ only in the last
        /// number. A get needs the row index appended, while a get-next walk can start from the
        /// bare column.
        /// </summary>
        public const string strOID_dmsMessageMemoryType = "1.3.6.1.4.1.1206.4.2.3.5.8.1.1";
        public const string strOID_dmsMessageNumber = "1.3.6.1.4.1.1206.4.2.3.5.8.1.2";
        public const string strOID_dmsMessageStatus = "1.3.6.1.4.1.1206.4.2.3.5.8.1.9";
        public const string strOID_dmsMessageMultiString = "1.3.6.1.4.1.1206.4.2.3.5.8.1.3";
        public const string strOID_dmsMessageOwner = "1.3.6.1.4.1.1206.4.2.3.5.8.1.4";       
        public const string strOID_dmsMessageRunTimePriority = "1.3.6.1.4.1.1206.4.2.3.5.8.1.8";
        public const string strOID_dmsMessageCRC = "1.3.6.1.4.1.1206.4.2.3.5.8.1.5";
        public const string strOID_dmsMessageBeacon = "1.3.6.1.4.1.1206.4.2.3.5.8.1.6";
        public const string strOID_dmsMessagePixelService = "1.3.6.1.4.1.1206.4.2.3.5.8.1.7";

        public const string strOID_dmsActivateMessage = "1.3.6.1.4.1.1206.4.2.3.6.3.0";


        public const string strOID_dmsGraphicMaxEntries = "1.3.6.1.4.1.1206.4.2.3.10.1.0";
        /// <summary>
        /// This is the prefix of every 10.6.1.x column below, so a walk from it covers the graphic
        /// table. strOID_dmsGraphicBlockBitmap sits under 10.7 instead and is not reached by such a
        /// walk.
        /// </summary>
        public const string strOID_dmsGraphicTable = "1.3.6.1.4.1.1206.4.2.3.10.6";
        public const string strOID_dmsGraphicBlockSize = "1.3.6.1.4.1.1206.4.2.3.10.5.0";
        public const string strOID_dmsGraphicStatus = "1.3.6.1.4.1.1206.4.2.3.10.6.1.10";
        public const string strOID_dmsGraphicType = "1.3.6.1.4.1.1206.4.2.3.10.6.1.6";
        public const string strOID_dmsGraphicWidth = "1.3.6.1.4.1.1206.4.2.3.10.6.1.5";
        public const string strOID_dmsGraphicHeight = "1.3.6.1.4.1.1206.4.2.3.10.6.1.4";
        public const string strOID_dmsGraphicName = "1.3.6.1.4.1.1206.4.2.3.10.6.1.3";
        public const string strOID_dmsGraphicBlockBitmap = "1.3.6.1.4.1.1206.4.2.3.10.7.1.3";
        public const string strOID_dmsGraphicID = "1.3.6.1.4.1.1206.4.2.3.10.6.1.7";
        public const string strOID_dmsGraphicIndex = "1.3.6.1.4.1.1206.4.2.3.10.6.1.1";
        public const string strOID_dmsGraphicNumber = "1.3.6.1.4.1.1206.4.2.3.10.6.1.2";
        public const string strOID_dmsGraphicTransparentEnabled = "1.3.6.1.4.1.1206.4.2.3.10.6.1.8";
        public const string strOID_dmsGraphicTransparentColor = "1.3.6.1.4.1.1206.4.2.3.10.6.1.9";

        /// <summary>
        /// Ends with a dot so a row index can be concatenated directly: strOID_dmsLightSensorStatus
        /// + "2" gives 1.3.6.1.4.1.1206.4.2.3.9.7.30.1.4.2. Adding another dot would leave an empty
        /// sub-identifier.
        /// </summary>
        public const string strOID_dmsLightSensorStatus = "1.3.6.1.4.1.1206.4.2.3.9.7.30.1.4.";
        public const string strOID_dmsTempSensorStatus = "1.3.6.1.4.1.1206.4.2.3.9.7.36.1.8.";

        public const string strOID_dmsTempSensorDescription = ".1.3.6.1.4.1.1206.4.2.3.9.7.36.1.2.";
        public const string strOID_dmsTempSensorCurrentReading = "1.3.6.1.4.1.1206.4.2.3.9.7.36.1.3.";
        public const string strOID_dmsTempSensorHighWarningTemperature = "1.3.6.1.4.1.1206.4.2.3.9.7.36.1.4.";
        public const string strOID_dmsTempSensorHighCriticalTemperature = "1.3.6.1.4.1.1206.4.2.3.9.7.36.1.6.";

        public const string strOID_dmsClimateCtrlErrorStatus = "1.3.6.1.4.1.1206.4.2.3.9.7.17.1.4.";

        public const string strOID_dmsHumiditySensorStatus = "1.3.6.1.4.1.1206.4.2.3.9.7.33.1.4.";

        public const string strOID_dmsPixelFailureTestRows = "1.3.6.1.4.1.1206.4.2.3.9.7.19.0";
        public const string strOID_dmsPixelFailureMessageRows = "1.3.6.1.4.1.1206.4.2.3.9.7.20.0";

        public const string strOID_dmsActivateMsgError = "1.3.6.1.4.1.1206.4.2.3.6.17.0";

        /// <summary>
        /// Despite the get prefix in their names, these are plain scalar OID strings, not methods.
        /// </summary>
        public const string strOID_getSignMaxWidth = "1.3.6.1.4.1.1206.4.2.3.2.4.0";
        public const string strOID_getSignMaxHeight = "1.3.6.1.4.1.1206.4.2.3.2.3.0";
    }
}
