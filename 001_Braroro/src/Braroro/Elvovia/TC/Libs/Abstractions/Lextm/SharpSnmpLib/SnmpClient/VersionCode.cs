namespace Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient
{
    /// <summary>
    /// The SNMP versions a client can speak.
    /// </summary>
    public enum VersionCode
    {
        V1 = 0,
        V2 = 1
    }
}
