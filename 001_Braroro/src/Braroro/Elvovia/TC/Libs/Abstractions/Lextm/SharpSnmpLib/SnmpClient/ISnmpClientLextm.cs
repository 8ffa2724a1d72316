using System.Collections.Generic;

namespace Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient
{
    /// <summary>
    /// An SNMP client bound to one device: reads the objects it is given.
    /// </summary>
    public interface ISnmpClientLextm
    {
        string GetHost();

        int GetPort();

        string GetCommunity();

        int GetTimeout();

        int GetMaxRepetitions();

        /// <summary>
        /// Sets the objects the next Get or GetNext reads.
        /// </summary>
        void SetOids(params string[] oids);

        /// <summary>
        /// GET of the objects: OID to value for each the device holds, or null when the request
        /// fails.
        /// </summary>
        Dictionary<string, object> Get();

        /// <summary>
        /// GET-NEXT of the objects: the following OID to its value, or null when the request
        /// fails.
        /// </summary>
        Dictionary<string, object> GetNext();
    }
}
