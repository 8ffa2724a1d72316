/*
 * Reads SNMP objects from one device through the #SNMP Messenger. The caller stores OIDs with
 * SetOids, then calls Get or GetNext, and each sends one request using the configured version,
 * endpoint, community and timeout. Both go through Request, which builds the variable list from
 * the last stored OIDs, drops SNMPv2 exception values and keys each remaining value by its dotted
 * OID. Any exception is logged as a warning and becomes null, so callers tell a failed request
 * (null) from an object the device lacks (a missing key). The OIDs live on the instance, so a
 * SetOids and its request must not interleave with another caller's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient;
using Braroro.Elvovia.TC.Libs.Abstractions.Logging;
using global::Lextm.SharpSnmpLib;
using global::Lextm.SharpSnmpLib.Messaging;

namespace SnmpClient.Lextm.SharpSnmpNet
{
    /// <summary>
    /// SNMP client of one device, over the #SNMP messenger.
    /// </summary>
    public class SnmpClientLextm : ISnmpClientLextm
    {
        private readonly ISnmpClientLextmConfiguration config;
        /// <summary>
        /// Starts empty, so a Get before any SetOids sends a request with no variables.
        /// </summary>
        private string[] oids = Array.Empty<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpClientLextm"/> class.
        /// </summary>
        public SnmpClientLextm(ISnmpClientLextmConfiguration config)
        {
            this.config = config ?? throw new ArgumentNullException(nameof(config));
        }

        /// <inheritdoc />
        public string GetHost() => this.config.Host;

        /// <inheritdoc />
        public int GetPort() => this.config.Port;

        /// <inheritdoc />
        public string GetCommunity() => this.config.Community;

        /// <inheritdoc />
        public int GetTimeout() => this.config.Timeout;

        /// <inheritdoc />
        public int GetMaxRepetitions() => this.config.MaxRepetitions;

        /// <inheritdoc />
        public void SetOids(params string[] oids)
        {
            // Keeps the caller's array itself, so changing that array afterwards changes what the
            // next request asks for.
            this.oids = oids;
        }

        /// <inheritdoc />
        public virtual Dictionary<string, object> Get() => this.Request(Messenger.Get);

        /// <inheritdoc />
        public virtual Dictionary<string, object> GetNext() => this.Request(Messenger.GetNext);

        /// <summary>
        /// The delegate's signature matches Messenger.Get and Messenger.GetNext: version, endpoint,
        /// community, variables and timeout in, answered variables out.
        /// </summary>
        private Dictionary<string, object> Request(Func<global::Lextm.SharpSnmpLib.VersionCode, IPEndPoint, OctetString, IList<Variable>, int, IList<Variable>> send)
        {
            // Everything inside is caught, including ToDictionary throwing when an answer holds
            // the same OID twice, which also ends in null.
            try
            {
                // The version cast relies on this enum's V1 = 0 and V2 = 1 matching the library's
                // codes. IPAddress.Parse accepts only an IP literal, so a host name fails here and
                // returns null.
                var answer = send(
                    (global::Lextm.SharpSnmpLib.VersionCode)this.config.Version,
                    new IPEndPoint(IPAddress.Parse(this.config.Host), this.config.Port),
                    new OctetString(this.config.Community),
                    this.oids.Select(oid => new Variable(new ObjectIdentifier(oid))).ToList(),
                    this.config.Timeout);

                // SNMPv2 exceptions (noSuchObject, noSuchInstance, endOfMibView) are not values.
                return answer
                    .Where(v => v.Data.TypeCode < SnmpType.NoSuchObject)
                    .ToDictionary(v => v.Id.ToString(), v => (object)v.Data);
            }
            catch (Exception ex)
            {
                Logger.Warn($"SNMP request to {this.config.Host}:{this.config.Port} failed: {ex.Message}");
                // Null means the request failed, not an empty answer; an answer whose objects were
                // all exceptions gives an empty dictionary instead.
                return null;
            }
        }
    }
}
