namespace Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient
{
    /// <summary>
    /// Where and how an SNMP client reaches its device.
    /// </summary>
    public class SnmpClientLextmConfiguration : ISnmpClientLextmConfiguration
    {
        /// <inheritdoc />
        public string Host { get; set; }

        /// <inheritdoc />
        public int Port { get; set; }

        /// <inheritdoc />
        public string Community { get; set; }

        /// <inheritdoc />
        public VersionCode Version { get; set; }

        /// <inheritdoc />
        public int Timeout { get; set; }

        /// <inheritdoc />
        public int Retry { get; set; }

        /// <inheritdoc />
        public int MaxRepetitions { get; set; }
    }
}
