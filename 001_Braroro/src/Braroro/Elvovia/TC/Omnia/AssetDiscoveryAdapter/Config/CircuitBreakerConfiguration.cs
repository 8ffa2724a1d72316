/*
 * Settable values for the SnmpClientCircuitBreaker section, read through
 * ICircuitBreakerConfiguration as a try limit and an alarm queue name.
 */
using Braroro.Elvovia.TC.Libs.Abstractions.Config;
using Braroro.Elvovia.TC.Libs.Abstractions.Util;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config
{
    [ConfigSection("SnmpClientCircuitBreaker")]
    public class CircuitBreakerConfiguration : ICircuitBreakerConfiguration
    {
        public int MaxNumberOfTries { get; set; }
        public string AlarmQueue { get; set; }
    }
}
