// Stand-in for the #SNMP library (not served by the NuGet registry here): SNMP v1/v2c GET and
// GET-NEXT requests over UDP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lextm.SharpSnmpLib.Messaging
{
    /// <summary>
    /// Sends one request to an agent and returns the variable bindings of its response.
    /// </summary>
    public static class Messenger
    {
        private const byte GetRequest = 0xA0;
        private const byte GetNextRequest = 0xA1;

        private static readonly string[] ErrorNames = { "NoError", "TooBig", "NoSuchName", "BadValue", "ReadOnly", "GenError" };

        private static int lastRequestId;

        /// <summary>
        /// GET: the values of the given objects. Throws an <see cref="ErrorException"/> when the
        /// agent answers with an error status, and a <see cref="TimeoutException"/> when it does
        /// not answer within <paramref name="timeout"/> milliseconds.
        /// </summary>
        public static IList<Variable> Get(VersionCode version, IPEndPoint endpoint, OctetString community, IList<Variable> variables, int timeout)
        {
            return Request(GetRequest, version, endpoint, community, variables, timeout);
        }

        /// <summary>
        /// GET-NEXT: for each given object, the object that follows it and its value.
        /// </summary>
        public static IList<Variable> GetNext(VersionCode version, IPEndPoint endpoint, OctetString community, IList<Variable> variables, int timeout)
        {
            return Request(GetNextRequest, version, endpoint, community, variables, timeout);
        }

        private static IList<Variable> Request(byte pduType, VersionCode version, IPEndPoint endpoint, OctetString community, IList<Variable> variables, int timeout)
        {
            var requestId = Interlocked.Increment(ref lastRequestId);
            var bindings = variables.Select(v => Ber.Tlv(0x30, Ber.Encode(v.Id), Ber.Tlv((byte)SnmpType.Null))).ToArray();
            var message = Ber.Tlv(
                0x30,
                Ber.Integer((int)version),
                Ber.Tlv((byte)SnmpType.OctetString, community.GetRaw()),
                Ber.Tlv(pduType, Ber.Integer(requestId), Ber.Integer(0), Ber.Integer(0), Ber.Tlv(0x30, bindings)));

            using var socket = new Socket(endpoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            socket.ReceiveTimeout = timeout;
            socket.Connect(endpoint);
            socket.Send(message);
            var buffer = new byte[65535];
            int received;
            try
            {
                received = socket.Receive(buffer);
            }
            catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut || ex.SocketErrorCode == SocketError.WouldBlock)
            {
                throw new TimeoutException($"Request to {endpoint} timed out after {timeout} ms.");
            }

            var (_, content) = Ber.Read(new BinaryReader(new MemoryStream(buffer, 0, received)));
            var pdu = Ber.Items(Ber.Items(content)[2].Content);
            var errorStatus = (int)Ber.ToInteger(pdu[1].Content);
            if (errorStatus != 0)
            {
                var name = errorStatus < ErrorNames.Length ? ErrorNames[errorStatus] : errorStatus.ToString();
                throw new ErrorException($"Error in response from {endpoint}: {name} at index {Ber.ToInteger(pdu[2].Content)}.");
            }

            return Ber.Items(pdu[3].Content)
                .Select(binding => Ber.Items(binding.Content))
                .Select(pair => new Variable((ObjectIdentifier)Ber.Decode(pair[0].Tag, pair[0].Content), Ber.Decode(pair[1].Tag, pair[1].Content)))
                .ToList();
        }
    }

    /// <summary>
    /// The agent answered with an error status; the message names it (for example NoSuchName).
    /// </summary>
    public sealed class ErrorException : Exception
    {
        public ErrorException(string message) : base(message)
        {
        }
    }
}
