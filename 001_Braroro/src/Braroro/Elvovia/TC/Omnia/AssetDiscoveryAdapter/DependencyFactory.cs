/*
 * Wires the adapter's dependency container: OnInitialize binds each configuration interface, the
 * cache, the NTCIP protocol types and the SNMP client to their implementations, then registers
 * CoreService and AssetDiscoveryController. The extension method builds an SNMP client with a
 * configuration supplied at call time.
 */
using AssetDiscoveryAdapter.Config;
using Braroro.Elvovia.Libs.DependencyInjection;
using Braroro.Elvovia.TC.Libs.Abstractions.Hosting;
using Braroro.Elvovia.TC.Libs.Abstractions.Config;
using Braroro.Elvovia.TC.Libs.Abstractions.ServiceHosting;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.WorkerCache;
using Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter
{
    /// <summary>
    /// DependencyFactory class
    /// </summary>
    public sealed class DependencyFactory : DependencyFactoryBase<DependencyFactory>
    {
        protected override void OnInitialize()
        {
            this.RegisterConfig<IAdapterConfig, AdapterConfig>();
            this.RegisterConfig<ICircuitBreakerConfiguration, CircuitBreakerConfiguration>();
            this.RegisterConfig<IDetectorsCacheConfig, DetectorsCacheConfig>();
            // Three implementations are bound to the same IConnectionConfig interface; how they
            // are told apart on resolve is left to the container.
            this.RegisterConfig<IConnectionConfig, Ntcip1203ConnectionConfig>();
            this.RegisterConfig<IConnectionConfig, Ntcip1204ConnectionConfig>();
            this.RegisterConfig<IConnectionConfig, Ntcip1209ConnectionConfig>();
            this.RegisterConfig<ISubsystemsConfig, SubsystemsConfig>();
            RegisterType<ISnmpClientLextmConfiguration, SnmpClientLextmConfiguration>();
            RegisterType<IDetectorsCache, DetectorsCache>();
            this.RegisterType<INTCIP1203, NTCIP1203>();
            this.RegisterType<INTCIP1204, NTCIP1204>();
            this.RegisterType<INTCIP1209, NTCIP1209>();
            // SnmpClientNtcip's constructor takes ICircuitBreakerConfiguration and
            // ISnmpClientLextmConfiguration, and both are bound earlier in this method.
            this.RegisterType<ISnmpLextmClientNtcip, SnmpClientNtcip>();
            this.RegisterService<CoreService>();
            this.RegisterHostController<AssetDiscoveryController>();
        }
    }

    internal static class DependencyFactoryExtensions
    {
        public static ISnmpLextmClientNtcip ResolveSnmpClientNtcip(this IDependencyResolver dependencyResolver, ISnmpClientLextmConfiguration clientConfig)
        {
            // Passes clientConfig as a resolve argument, keyed by its interface type with null as
            // the middle tuple item. The circuit-breaker configuration is not in the tuple.
            return dependencyResolver.Resolve<ISnmpLextmClientNtcip>((typeof(ISnmpClientLextmConfiguration), null, clientConfig));
        }
        
    }
}
