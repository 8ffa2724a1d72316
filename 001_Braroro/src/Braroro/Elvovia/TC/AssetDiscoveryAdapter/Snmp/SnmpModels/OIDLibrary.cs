namespace Braroro.Elvovia.TC.AssetDiscoveryAdapter.Snmp.SnmpModels
{
    /// <summary>
    /// This class repeats many OIDs from Mibs under unprefixed names. The two sets must be kept in
    /// step when a value changes.
    /// </summary>
    public class OIDLibrary
    {
        //1.3.6.1.4.1.1206.4.2.3.10.1.0 
        public const string dmsGraphicMaxEntries = "1.3.6.1.4.1.1206.4.2.3.10.1.0";
        //1.3.6.1.4.1.1206.4.2.3.10.2.0 
        public const string dmsGraphicNumEntries = "1.3.6.1.4.1.1206.4.2.3.10.2.0";
        //1.3.6.1.4.1.1206.4.2.3.10.3.0 
        public const string dmsGraphicMaxSize = "1.3.6.1.4.1.1206.4.2.3.10.3.0";
        //1.3.6.1.4.1.1206.4.2.3.10.4.0 
        public const string availableGraphicMemory = "1.3.6.1.4.1.1206.4.2.3.10.4.0";
        //1.3.6.1.4.1.1206.4.2.3.10.6 
        public const string dmsGraphicTable = "1.3.6.1.4.1.1206.4.2.3.10.6";
        //1.3.6.1.4.1.1206.4.2.3.10.5.0 
        public const string dmsGraphicBlockSize = "1.3.6.1.4.1.1206.4.2.3.10.5.0";
        //1.3.6.1.4.1.1206.4.2.3.10.6.1.10
        public const string dmsGraphicStatus = "1.3.6.1.4.1.1206.4.2.3.10.6.1.10";
        //1.3.6.1.4.1.1206.4.2.3.10.6.1.6 
        public const string dmsGraphicType = "1.3.6.1.4.1.1206.4.2.3.10.6.1.6";
        //1.3.6.1.4.1.1206.4.2.3.10.6.1.5 
        public const string dmsGraphicWidth = "1.3.6.1.4.1.1206.4.2.3.10.6.1.5";
        //1.3.6.1.4.1.1206.4.2.3.10.6.1.4 
        public const string dmsGraphicHeight = "1.3.6.1.4.1.1206.4.2.3.10.6.1.4";
        //1.3.6.1.4.1.1206.4.2.3.10.6.1.3 
        public const string dmsGraphicName = "1.3.6.1.4.1.1206.4.2.3.10.6.1.3";
        //1.3.6.1.4.1.1206.4.2.3.10.7.1.3 
        //dmsGraphicBlockBitmap - used to populate graphic data
        public const string dmsGraphicBlockBitmap = "1.3.6.1.4.1.1206.4.2.3.10.7.1.3";
        //1.3.6.1.4.1.1206.4.2.3.10.6.1.7 
        public const string dmsGraphicID = "1.3.6.1.4.1.1206.4.2.3.10.6.1.7";
        //1.3.6.1.4.1.1206.4.2.3.10.6.1.1 
        public const string dmsGraphicIndex = "1.3.6.1.4.1.1206.4.2.3.10.6.1.1";
        // 1.3.6.1.4.1.1206.4.2.3.10.6.1.2 
        public const string dmsGraphicNumber = "1.3.6.1.4.1.1206.4.2.3.10.6.1.2";
        //1.3.6.1.4.1.1206.4.2.3.10.6.1.8 
        public const string dmsGraphicTransparentEnabled = "1.3.6.1.4.1.1206.4.2.3.10.6.1.8";
        //1.3.6.1.4.1.1206.4.2.3.10.6.1.9 
        public const string dmsGraphicTransparentColor = "1.3.6.1.4.1.1206.4.2.3.10.6.1.9";

        // SNMP Table engineering Variables
        //1.3.6.1.4.1.1206.4.2.3.5.8.1.2
        public const string dmsMessageNumber = "1.3.6.1.4.1.1206.4.2.3.5.8.1.2";
        //1.3.6.1.4.1.1206.4.2.3.5.8.1.3
        public const string dmsMessageMultiString = "1.3.6.1.4.1.1206.4.2.3.5.8.1.3";
        //1.3.6.1.4.1.1206.4.2.3.5.8.1.4
        public const string dmsMessageOwner = "1.3.6.1.4.1.1206.4.2.3.5.8.1.4";
        //.1.3.6.1.4.1.1206.4.2.3.5.8.1.5
        public const string dmsMessageCRC = ".1.3.6.1.4.1.1206.4.2.3.5.8.1.5";
        //.1.3.6.1.4.1.1206.4.2.3.5.8.1.6
        public const string dmsMessageBeacon = ".1.3.6.1.4.1.1206.4.2.3.5.8.1.6";
        //.1.3.6.1.4.1.1206.4.2.3.5.8.1.7
        public const string dmsMessagePixelService = ".1.3.6.1.4.1.1206.4.2.3.5.8.1.7";
        //1.3.6.1.4.1.1206.4.2.3.5.8.1.8
        public const string dmsMessageRunTimePriority = "1.3.6.1.4.1.1206.4.2.3.5.8.1.8";
        //1.3.6.1.4.1.1206.4.2.3.5.8.1.9
        public const string dmsMessageStatus = "1.3.6.1.4.1.1206.4.2.3.5.8.1.9";
        //1.3.6.1.4.1.1206.4.2.3.6.3.0
        public const string dmsActivateMessage = "1.3.6.1.4.1.1206.4.2.3.6.3.0";
        //1.3.6.1.4.1.1206.4.2.3.6.17.0
        public const string dmsActivateMsgError = "1.3.6.1.4.1.1206.4.2.3.6.17.0";
        //1.3.6.1.4.1.1206.4.2.3.5.1.0
        public const string dmsNumPermanentMsg = "1.3.6.1.4.1.1206.4.2.3.5.1.0";
        //1.3.6.1.4.1.1206.4.2.3.3.1.0
        public const string dmsNumFonts = "1.3.6.1.4.1.1206.4.2.3.3.1.0";
        //1.3.6.1.4.1.1206.4.2.3.3.2.1.3
        public const string dmsFontName = "1.3.6.1.4.1.1206.4.2.3.3.2.1.3";
        //1.3.6.1.4.1.1206.4.2.3.3.2.1.4
        public const string dmsFontHeight = "1.3.6.1.4.1.1206.4.2.3.3.2.1.4";

        //“1.3.6.1.4.1.1206.4.2.3.6.1.0”  
        public const string dmsControlMode = "1.3.6.1.4.1.1206.4.2.3.6.1.0";
        //1.3.6.1.4.1.1206.4.2.3.6.4.0
        public const string dmsMessageTimeRemaining = "1.3.6.1.4.1.1206.4.2.3.6.4.0";

        /// <summary>
        /// 1.3.6.1.4.1.1206.4.2.3.9.7.1.0 
        /// </summary>
        public const string shortErrorStatus = "1.3.6.1.4.1.1206.4.2.3.9.7.1.0";

        /// <summary>
        /// Detalii despre erori led
        /// Found pixel failure table Matrix A. Found 1 pixe faults.In row 1, column 1
        /// </summary>
        public const string dmsPixelFailureTestRows = "1.3.6.1.4.1.1206.4.2.3.9.7.19.0";
        /// <summary>
        /// Counterpart of dmsPixelFailureTestRows for the message-triggered failure rows. It is
        /// likewise a scalar count.
        /// </summary>
        public const string dmsPixelFailureMessageRows = "1.3.6.1.4.1.1206.4.2.3.9.7.20.0";

        /// <summary>
        /// Details of NTCIP1201 errors (MIB 1201 OIDs - 1.3.6.1.4.1.1206.4.2.6); the query returns integer 0 or a string with the error.
        /// sample result; value: "Bridge configuration file missing;AuxIO2Port1ffff=@1094;AuxIO2Port1ffff=@1094;Canbus components disabled;Canbus modbus components disabled;Fiber ignore in power monitor and reportting;P6 Graphic Asset not found;P7 Message Validation disabled;P0 Fog Sensor - No SPLIT interface availble;P5 DMS Camera - No SPLIT interface availble;P4 Generic Flatline CAN2 Camera - No SPLIT interface availble;P3 Vehicle LPR Camera1 - No SPLIT interface availble;P1 Canbus/Modbus Fans Configuration File missing;P2 ThermalControl Profile1 - No SPLIT interface availble"
        /// </summary>
        public const string auxIOv2PortValue = "1.3.6.1.4.1.1206.4.2.6.7.3.1.5.3.1";


        /// <summary>
        /// 1.3.6.1.4.1.1206.4.2.3.7 –Luminance Control Messages
        /// 1 // 1.3.6.1.4.1.1206.4.2.3.7.1 illumination control AUTO = 1/ MANUAL = 2
        /// </summary>
        public const string dmsIllumControl = "1.3.6.1.4.1.1206.4.2.3.7.1.0";

        /// <summary>
        /// 6 //1.3.6.1.4.1.1206.4.2.3.7.6 Manual illumination level in % between 0 .. 100
        /// </summary>
        public const string dmsIllumManLevel = "1.3.6.1.4.1.1206.4.2.3.7.6.0";

    }
}
