/*
 * Boots the whole adapter through WebApplicationFactory for each test and checks two behaviours:
 * the timed background run and the discover endpoint. Each test can override configuration keys,
 * and logging is swapped for the fake log collector. The background run is checked by counting its
 * completion log records. The endpoint is checked by reading the JSON array it returns for
 * loopback address ranges. The collection attribute puts these tests in the xUnit "devices"
 * collection, so they never run in parallel with other tests of that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Testing;
using Xunit;

namespace AssetDiscoveryAdapter.Tests
{
    /// <summary>
    /// The service from its start (Program.Main through the chassis), against the stand-in devices
    /// and the status map file.
    /// </summary>
    [Collection("devices")]
    public class ServiceTests
    {
        /// <summary>
        /// Each pair becomes a host setting through UseSetting, so a key such as
        /// "AssetDiscovery:Timer:Interval" overrides the configuration value of that name. The host
        /// is only built and started on the first CreateClient call or Services access.
        /// </summary>
        private static WebApplicationFactory<CoreService> Start(params (string Key, string Value)[] settings)
        {
            return new WebApplicationFactory<CoreService>().WithWebHostBuilder(builder =>
            {
                foreach (var (key, value) in settings)
                {
                    builder.UseSetting(key, value);
                }

                builder.ConfigureServices(services => services.AddFakeLogging());
            });
        }

        private static async Task<JsonElement[]> Discover(WebApplicationFactory<CoreService> service, string query)
        {
            // The caller supplies the query with its leading "?". The first CreateClient call on a
            // factory starts its host.
            var response = await service.CreateClient().GetAsync("/api/AssetDiscovery/discover" + query);
            // Asserting 200 here means a rejected request fails at this line rather than later at
            // a property lookup.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Deserializing to JsonElement keeps each result's raw JSON, so properties are read by
            // their exact wire names, such as "IP" or "ICMP_Reachability".
            return JsonSerializer.Deserialize<JsonElement[]>(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// GetString gives null for a JSON null, which is what the null entries in the expectations
        /// below compare against. It throws if the property is missing or is not a string or null.
        /// </summary>
        private static string Text(JsonElement result, string name) => result.GetProperty(name).GetString();

        private static int Completions(WebApplicationFactory<CoreService> service)
        {
            // Matches the exact message text. The snapshot is taken at call time, so each call
            // sees the records logged so far. Reading Services also starts the host if it has not
            // started yet.
            return service.Services.GetFakeLogCollector().GetSnapshot().Count(r => r.Message == "CoreService execution completed.");
        }

        [Fact]
        public async Task Start_LogsCompletion_AndAgainOnEachTimerTick()
        {
            using var service = Start(("AssetDiscovery:Timer:Interval", "00:00:01"));
            // Polls up to 50 times at 100 ms, about five seconds, for the first completion.
            for (var wait = 0; wait < 50 && Completions(service) < 1; wait++)
            {
                await Task.Delay(100);
            }

            // Read as soon as the first record shows up, so exactly one run must have completed by
            // then.
            Assert.Equal(1, Completions(service));
            // With a one-second interval, the next tick should add a second record well within the
            // five-second wait.
            for (var wait = 0; wait < 50 && Completions(service) < 2; wait++)
            {
                await Task.Delay(100);
            }

            // At least two, because further ticks may keep adding records while the assertion
            // runs.
            Assert.True(Completions(service) >= 2);
        }

        [Fact]
        public void Start_WhenDisabled_DoesNoWork()
        {
            using var service = Start(("AssetDiscovery:Enabled", "false"));
            // Completions starts the host through Services and counts immediately, with no wait.
            Assert.Equal(0, Completions(service));
        }

        [Fact]
        public async Task Discover_AnswersBadRequestWithoutRangeStartAndErrorOnMalformedRange()
        {
            using var service = Start();
            var client = service.CreateClient();

            var missing = await client.GetAsync("/api/AssetDiscovery/discover");
            Assert.Equal(HttpStatusCode.BadRequest, missing.StatusCode);
            // A missing ipRangeFrom gives a 400 whose body is plain text, not JSON.
            Assert.Equal("IPRangeFrom is required.", await missing.Content.ReadAsStringAsync());

            var malformed = await client.GetAsync("/api/AssetDiscovery/discover?ipRangeFrom=not-an-ip&ipRangeTo=127.0.0.21");
            // An unparsable address is answered with 500, not 400.
            Assert.Equal(HttpStatusCode.InternalServerError, malformed.StatusCode);
        }

        [Fact]
        public async Task Discover_AddressWithNothingListening_IsReachableWithoutProtocol()
        {
            using var service = Start();
            // Without ipRangeTo, the range is the single start address.
            var result = Assert.Single(await Discover(service, "?ipRangeFrom=127.0.0.20"));
            Assert.Equal("127.0.0.20", Text(result, "IP"));
            Assert.Equal("Reachable", Text(result, "ICMP_Reachability"));
            Assert.Equal("Not Configured", Text(result, "OMNIA_Config"));
            Assert.Equal("False", Text(result, "ProtocolStatus"));

            var acrossOctets = await Discover(service, "?ipRangeFrom=127.0.0.255&ipRangeTo=127.0.1.0");
            Assert.Equal(new[] { "127.0.0.255", "127.0.1.0" }, acrossOctets.Select(r => Text(r, "IP")));
        }

        [Fact]
        public async Task Discover_UnknownDevices_TellsEachNtcipProtocol()
        {
            using var service = Start();
            var results = await Discover(service, "?ipRangeFrom=127.0.0.11&ipRangeTo=127.0.0.14");

            // Results come back in address order, one per address in the range.
            Assert.Equal(new[] { "127.0.0.11", "127.0.0.12", "127.0.0.13", "127.0.0.14" }, results.Select(r => Text(r, "IP")));
            Assert.All(results, r => Assert.Equal("Not Configured", Text(r, "OMNIA_Config")));
            // SubSystem names have no underscore while DeviceProtocol names have one. The fourth
            // address reports no protocol, so both are null and ProtocolStatus is "False".
            Assert.Equal(new[] { "NTCIP1203", "NTCIP1204", "NTCIP1209", null }, results.Select(r => Text(r, "SubSystem")));
            Assert.Equal(new[] { "NTCIP_1203", "NTCIP_1204", "NTCIP_1209", null }, results.Select(r => Text(r, "DeviceProtocol")));
            Assert.Equal(new[] { "True", "True", "True", "False" }, results.Select(r => Text(r, "ProtocolStatus")));

            // DeviceParameter is a JSON object whose values are strings, even numeric ones.
            Assert.Equal("1200", results[0].GetProperty("DeviceParameter").GetProperty("Sign Maximum Height").GetString());
            Assert.StartsWith("DMS Status: ShortErrorStatus=8224;", Text(results[0], "DeviceDetails"));
            Assert.Contains("DoorStatus=OPEN", Text(results[0], "DeviceDetails"));
            Assert.Contains("PixelError=Yes", Text(results[0], "DeviceDetails"));
            Assert.Equal("Bridge North Station", results[1].GetProperty("DeviceParameter").GetProperty("Site Description").GetString());
            Assert.Contains("Visibility (1.3.6.1.4.1.1206.4.2.5.2.8.1.0)=2000", Text(results[1], "DeviceDetails"));
            Assert.Equal("8", results[2].GetProperty("DeviceParameter").GetProperty("Max Sensor Zones").GetString());
            Assert.StartsWith("SensorZones=4;Detectors=", Text(results[2], "DeviceDetails"));
        }

        [Fact]
        public async Task Discover_DevicesTheStatusMapKnows_AreConfigured()
        {
            using var service = Start();
            var results = await Discover(service, "?ipRangeFrom=127.0.0.15&ipRangeTo=127.0.0.16");

            Assert.All(results, r => Assert.Equal("Configured", Text(r, "OMNIA_Config")));
            // For these two addresses, SubSystem holds names other than the protocol names seen
            // above, and OMNIA_Config is "Configured".
            Assert.Equal(new[] { "Stuttgart", "DMS" }, results.Select(r => Text(r, "SubSystem")));
            Assert.Equal(new[] { "NTCIP_1209", "NTCIP_1203" }, results.Select(r => Text(r, "DeviceProtocol")));
            Assert.All(results, r => Assert.Equal("True", Text(r, "ProtocolStatus")));
            Assert.Equal("8", results[0].GetProperty("DeviceParameter").GetProperty("Max Sensor Zones").GetString());
            Assert.Equal("3600", results[1].GetProperty("DeviceParameter").GetProperty("Sign Maximum Width").GetString());
            Assert.StartsWith("DeviceSensors: ", Text(results[0], "DeviceDetails"));
            Assert.StartsWith("DMS Status: ShortErrorStatus=8224;", Text(results[1], "DeviceDetails"));
            // For a configured device, the details end with its address, SNMP port and protocol
            // type.
            Assert.EndsWith("; IP_ADDRESS=127.0.0.16;SNMP=1161;PROTOCOL_TYPE=NTCIP_1203", Text(results[1], "DeviceDetails"));
        }

        [Fact]
        public async Task Discover_WithExternalTest_ProbesKnownDevices()
        {
            using var service = Start(("AssetDiscovery:ExternalTest", "true"));
            var result = Assert.Single(await Discover(service, "?ipRangeFrom=127.0.0.15"));
            Assert.Equal("Not Configured", Text(result, "OMNIA_Config"));
            Assert.Equal("NTCIP1209", Text(result, "SubSystem"));
        }

        [Fact]
        public async Task Discover_AssetWithoutUnitIsProbed_AndUnknownSubsystemIsNamedUnknown()
        {
            // Points the status map at the assets.json copied beside the test binaries instead of
            // the default map.
            using var service = Start(("StatusMap:AssetsFile", Path.Combine(AppContext.BaseDirectory, "assets.json")));

            var withoutUnit = Assert.Single(await Discover(service, "?ipRangeFrom=127.0.0.13"));
            Assert.Equal("Not Configured", Text(withoutUnit, "OMNIA_Config"));
            Assert.Equal("NTCIP_1209", Text(withoutUnit, "DeviceProtocol"));

            var unknownSubsystem = Assert.Single(await Discover(service, "?ipRangeFrom=127.0.0.16"));
            Assert.Equal("Configured", Text(unknownSubsystem, "OMNIA_Config"));
            Assert.Equal("Unknown", Text(unknownSubsystem, "SubSystem"));
        }
    }
}
