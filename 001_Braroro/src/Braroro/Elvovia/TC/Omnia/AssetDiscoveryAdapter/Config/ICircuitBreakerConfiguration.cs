/*
 * Read-only contract for the SNMP client circuit breaker's try limit and alarm queue.
 */
namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config
{
    public interface ICircuitBreakerConfiguration
    {
        int MaxNumberOfTries { get; }
        string AlarmQueue { get; }

    }
}
