using System;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp.Enums
{
    /// <summary>
    /// The service's SNMP enumerations.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// A sign's status: the bits of NTCIP 1203 shortErrorStatus, or NotAnswered when the sign
        /// gave no value and NoInfo when its value was not a number.
        /// </summary>
        [Flags]
        public enum WellKnownVariableMessageSignStatusType
        {
            NotAnswered = -2,
            NoInfo = -1,
            NoError = 0,
            Other = 0x1,
            CommunicationsError = 0x2,
            PowerError = 0x4,
            AttachedDeviceError = 0x8,
            LampError = 0x10,
            PixelError = 0x20,
            PhotocellError = 0x40,
            MessageError = 0x80,
            ControllerError = 0x100,
            TemperatureWarning = 0x200,
            ClimateControlSystemError = 0x400,
            CriticalTemperatureError = 0x800,
            DrumSignRotorError = 0x1000,
            DoorOpenError = 0x2000,
            HumidityWarning = 0x4000
        }
    }
}
