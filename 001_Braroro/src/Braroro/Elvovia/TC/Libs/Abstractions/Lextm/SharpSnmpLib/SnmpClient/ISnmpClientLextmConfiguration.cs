namespace Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient
{
    /// <summary>
    /// Where and how an SNMP client reaches its device.
    /// </summary>
    public interface ISnmpClientLextmConfiguration
    {
        string Host { get; }
        int Port { get; }
        string Community { get; }
        VersionCode Version { get; }

        /// <summary>
        /// Milliseconds to wait for an answer.
        /// </summary>
        int Timeout { get; }
        int Retry { get; }

        /// <summary>
        /// The most steps a table walk takes.
        /// </summary>
        int MaxRepetitions { get; }
    }
}
