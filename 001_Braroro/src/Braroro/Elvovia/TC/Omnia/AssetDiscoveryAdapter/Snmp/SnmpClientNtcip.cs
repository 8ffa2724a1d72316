/*
 * Adds retries to the base SNMP client: Get and GetNext call the base method again while it
 * returns null, up to circuitConfig.MaxNumberOfTries calls, with no delay between them.
 */
using Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient;
using SnmpClient.Lextm.SharpSnmpNet;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config;
using System;
using System.Collections.Generic;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp
{
    public interface ISnmpLextmClientNtcip : ISnmpClientLextm
    {
    }
    public class SnmpClientNtcip : SnmpClientLextm, ISnmpLextmClientNtcip
    {
        private readonly ICircuitBreakerConfiguration circuitConfig;
        public SnmpClientNtcip(ICircuitBreakerConfiguration circuitConfig, ISnmpClientLextmConfiguration clientConfig) : base(clientConfig)
        {
            this.circuitConfig = circuitConfig ?? throw new ArgumentNullException(nameof(circuitConfig));
        }
        /// <summary>
        /// With MaxNumberOfTries = 3 and the base returning null, null, then a dictionary, three
        /// calls are made and the dictionary is returned; if every try gives null, null is
        /// returned. An empty dictionary ends the loop. A limit of 0 or less still gives one call,
        /// because the test comes after the body.
        /// </summary>
        public override Dictionary<string, object> Get()
        {
            int numberOfTries = 0;
            Dictionary<string, object> outDictionary;
            do
            {
                outDictionary = base.Get();
                numberOfTries++;
            } while (outDictionary == null && numberOfTries < circuitConfig.MaxNumberOfTries);
            return outDictionary;
        }
        public override Dictionary<string, object> GetNext()
        {
            int numberOfTries = 0;
            Dictionary<string, object> outDictionary;
            do
            {
                outDictionary = base.GetNext();
                numberOfTries++;
            } while (outDictionary == null && numberOfTries < circuitConfig.MaxNumberOfTries);
            return outDictionary;
        }

    }
}
