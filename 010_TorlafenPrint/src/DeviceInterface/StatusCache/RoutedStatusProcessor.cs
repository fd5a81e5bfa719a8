/*
 * Splits incoming status bytes into packets with the packet parser and hands each packet, in
 * order, to the router collection. The raw bytes and the packet count are logged along the way.
 */
using System.Collections.Generic;
using System.Linq;
using Torlafen.Common.Logging;
using Torlafen.Print.Printers.Freddie;
using Torlafen.Print.StatusParsing;
using Optional;

namespace Torlafen.Print.DeviceInterface.StatusCache
{
    /// <summary>
    /// Status processor that pulls out status bytes and then sends
    /// each packet to all status routers.
    /// </summary>
    public class RoutedStatusProcessor : IStatusProcessor
    {
        public RoutedStatusProcessor(IPacketParser<StatusPacket> packetParser, StatusRouterCollection statusRouters,
            ITrace trace)
        {
            PacketParser = packetParser;
            StatusRouters = statusRouters;
            Trace = trace;
        }

        public IPacketParser<StatusPacket> PacketParser { get; }
        public StatusRouterCollection StatusRouters { get; }
        public ITrace Trace { get; }

        #region IStatusProcessor Members

        public bool ProcessStatus(IReadOnlyList<byte> bytes)
        {
            Trace.Verbose(DataMessage.FromBytes(bytes.ToArray(), "Bytes read successfully."));
            StatusPacket[] splitPackets = PacketSplitter.SplitPackets(bytes, PacketParser).ToArray();
            Trace.Verbose($"Found {splitPackets.Length} packets in byte array.");

            // An empty packet array becomes a NoStatusFound issue. Otherwise every packet is
            // routed and the match yields no issue; the result of RouteStatus is not checked here.
            bool hasValue = splitPackets.SomeWhen(p => p.Any(), ByteReadingIssues.NoStatusFound)
                .Match(split =>
                    {
                        foreach (StatusPacket p in split)
                        {
                            Trace.Verbose($"Routing Status Packet [RecordType: {p.RecordType}]");
                            StatusRouters.RouteStatus(p);
                        }
                        return Option.None<ByteReadingIssues>();
                    },
                    issues => issues.Some()).HasValue;
            // Inverts the issue flag: true when packets were found and routed, false when the
            // bytes held none. Example: bytes that split into 3 packets route all 3 and return
            // true.
            return !hasValue;
        }

        #endregion
    }
}
