/*
 * Checks the NTCIP protocol classes and the SNMP client against the devices that the collection
 * fixture starts. Each test builds its own client for SNMP v2 with community "public", port 1161
 * by default and 20 walk steps. Each protocol's CheckDevice must accept its own kind of device and
 * reject another kind. An unused address stands for a device that gives no answer, and a silent
 * UDP socket counts how many times Get tries.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Braroro.Elvovia.TC.Libs.Abstractions.Lextm.SharpSnmpLib.SnmpClient;
using Braroro.Elvovia.TC.Libs.StatusMap;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Config;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Logic;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.Snmp;
using Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter.WorkerCache;
using Xunit;

namespace AssetDiscoveryAdapter.Tests
{
    /// <summary>
    /// The NTCIP classes and the SNMP client against the stand-in devices: a sign on 127.0.0.11,
    /// a weather station on .12, a traffic sensor on .13, nothing on .14.
    /// </summary>
    [Collection("devices")]
    public class ProtocolTests
    {
        private static SnmpClientNtcip Client(string ip, int port = 1161, int timeout = 1000)
        {
            var config = new SnmpClientLextmConfiguration { Host = ip, Port = port, Community = "public", Version = VersionCode.V2, Timeout = timeout, MaxRepetitions = 20 };
            // MaxNumberOfTries = 3 is the count that
            // Get_WhenDeviceDoesNotAnswer_TriesMaxNumberOfTimes expects to see on the wire.
            return new SnmpClientNtcip(new CircuitBreakerConfiguration { MaxNumberOfTries = 3 }, config);
        }

        [Theory]
        [InlineData("1203", "127.0.0.11", "127.0.0.13")]
        [InlineData("1204", "127.0.0.12", "127.0.0.11")]
        [InlineData("1209", "127.0.0.13", "127.0.0.12")]
        public async Task CheckDevice_KnowsItsOwnKindOfDevice(string protocol, string own, string other)
        {
            // The default arm covers "1209", the only other value the InlineData rows pass.
            Func<ISnmpLextmClientNtcip, Task<bool>> check = protocol switch
            {
                "1203" => client => new NTCIP1203().CheckDevice(client, null),
                "1204" => client => new NTCIP1204().CheckDevice(client, null),
                _ => client => new NTCIP1209().CheckDevice(client, null)
            };

            Assert.True(await check(Client(own)));
            // The other address answers SNMP but speaks a different protocol, so the check has to
            // return false rather than true or an exception.
            Assert.False(await check(Client(other)));
        }

        [Fact]
        public void GetDmsStatusNotes_WithoutShortErrorStatus_SaysSo()
        {
            Assert.Equal("DMS Status: ShortErrorStatus not available", new NTCIP1203().GetDmsStatusNotes(Client("127.0.0.12"), "127.0.0.12"));
        }

        [Fact]
        public async Task GetDeviceParameters_ReadsTheTables_AndIsUnknownWithoutAnswer()
        {
            // The sign's parameters are expected as six parts joined by ';'.
            Assert.Equal(6, (await new NTCIP1203().GetDeviceParameters(Client("127.0.0.11"), null)).Split(';').Length);
            Assert.Equal("Unknown", await new NTCIP1203().GetDeviceParameters(Client("127.0.0.14"), null));
            Assert.Equal("Unknown", await new NTCIP1209().GetDeviceParameters(Client("127.0.0.14"), null));
        }

        [Fact]
        public void Get_WhenDeviceDoesNotAnswer_TriesMaxNumberOfTimes()
        {
            // Port 0 lets the system pick a free port; the socket never replies, so each request
            // datagram stays queued until it is counted below.
            using var silentDevice = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.30"), 0));
            var client = Client("127.0.0.30", ((IPEndPoint)silentDevice.Client.LocalEndPoint).Port, 200);
            client.SetOids("1.3.6.1.4.1.1206.4.2.4.1.2.0");

            // Get returns null only after every try has timed out, so all datagrams have arrived
            // by the time they are counted.
            Assert.Null(client.Get());
            var requests = 0;
            while (silentDevice.Available > 0)
            {
                var sender = new IPEndPoint(IPAddress.Any, 0);
                silentDevice.Receive(ref sender);
                requests++;
            }

            // One datagram per try: 3 with MaxNumberOfTries = 3.
            Assert.Equal(3, requests);
        }

        [Fact]
        public void GetAssetByIp_RejectsAnEmptyAddress()
        {
            var cache = new DetectorsCache(new FileStatusMap("unused.json"), new DetectorsCacheConfig());
            // A whitespace-only address is rejected with ArgumentException; the status map file is
            // never read for this.
            Assert.Throws<ArgumentException>(() => cache.GetAssetByIp(" "));
        }
    }
}
