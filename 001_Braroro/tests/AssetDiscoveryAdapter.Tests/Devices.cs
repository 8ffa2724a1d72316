/*
 * Runs the devices script under stubs/devices with "start" before the tests of the "devices"
 * collection and "stop" after them, as an xUnit collection fixture. Test parallelization is off
 * for the whole assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AssetDiscoveryAdapter.Tests
{
    /// <summary>
    /// Starts the stand-in devices (stubs/devices) for the tests and stops them after.
    /// </summary>
    public sealed class Devices : IDisposable
    {
        public Devices()
        {
            Run("start");
        }

        public void Dispose()
        {
            Run("stop");
        }

        private static void Run(string command)
        {
            var root = AppContext.BaseDirectory;
            // Climbs from the test binaries' folder to the first folder that holds Braroro.slnx.
            while (!File.Exists(Path.Combine(root, "Braroro.slnx")))
            {
                root = Path.GetDirectoryName(root);
            }

            using var script = Process.Start("bash", $"{Path.Combine(root, "stubs/devices/devices.sh")} {command}");
            script.WaitForExit();
            // A nonzero exit fails the fixture, and with it every test in the collection.
            Assert.Equal(0, script.ExitCode);
        }
    }

    [CollectionDefinition("devices")]
    public class DevicesCollection : ICollectionFixture<Devices>
    {
    }
}
