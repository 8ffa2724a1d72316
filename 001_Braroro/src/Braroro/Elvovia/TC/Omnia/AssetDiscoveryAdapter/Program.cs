using System.Threading.Tasks;
using Braroro.Elvovia.TC.Libs.MicroserviceChassis;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter
{
    /// <summary>
    /// Program
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The entry point for the appliation.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public static async Task Main(string[] args)
        {
            // All hosting, argument handling and lifetime are delegated to the chassis, using the
            // singleton factory's registrations.
            await ServiceProgram.Main(DependencyFactory.Instance, args);
        }
    }
}
