using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.StatusParsing;
using static Torlafen.Print.StatusParsing.StandardStatusPacket;
using Optional;
using Optional.Unsafe;

namespace Torlafen.Print.DeviceInterface.StatusParsing
{
    public class PrototypeFreddiePacketParser : IPacketParser<StatusPacket>
    {
        public PrototypeFreddiePacketParser()
        {
            StatusParser = new Parser();
        }

        public IPacketParser<StatusPacket> StatusParser { get; }

        /// <summary>
        /// First we'll try to parse the packet as an old packet- before @@ was added
        /// to the firmware to indicate the status start this byte offset hack was used
        /// to split the packets. If we find a software dump section, that is used as the
        /// packet data. No added @@ means packets are 303 bytes, however the $$
        /// tail will also be present. Add two to remove the tailing sequence.
        ///
        /// @@ was added, if we find the packet without software dump - parse it as normal.
        /// </summary>
        public ITrace Trace { get; } = TracerST.Instance;
        public Option<StatusPacket, ByteReadingIssues> ParseBytes(IEnumerable<byte> bytes, out int evaluatedCount)
        {
            Option<StatusPacket, ByteReadingIssues> locatedPacket = TryFindSoftwareDump(bytes, out evaluatedCount);
            if (locatedPacket.HasValue)
            {
                Trace.Verbose("Found software dump, using this value.");
                return locatedPacket;
            }

            Trace.Verbose("Did not find software dump, attempting to parse status values");
            return StatusParser.ParseBytes(bytes, out evaluatedCount);
        }

        public Option<StatusPacket, ByteReadingIssues> TryFindSoftwareDump(IEnumerable<byte> bytes, out int evaluatedCount)
        {
            evaluatedCount = 0;
            int count = bytes.Count();
            if (count < 305)
            {
                Trace.Verbose($"Packet does not have software dump. [Length: {count}]");
                return Option.None<StatusPacket, ByteReadingIssues>(ByteReadingIssues.IncorrectSize);
            }

            byte[] testBytes = bytes.Skip(303).Take(2).ToArray();
            string testString = Encoding.ASCII.GetString(testBytes);
            if (!testString.Equals("$$"))
            {
                Trace.Verbose($"Packet does not contain software dump [TestString: {testString}]");
                return Option.None<StatusPacket, ByteReadingIssues>(ByteReadingIssues.NoStatusFound);
            }

            evaluatedCount = 305;

            byte[] useBytes = bytes.Take(303).ToArray();
            string headerString = Encoding.ASCII.GetString(useBytes);
            byte[] converted = ByteSequence.Parse(headerString).GetBytes();
            var packet = new ManualStatusPacket(converted, '$');
            Trace.Verbose($"Packet contains software dump! [Length: {count}]");
            return packet.Some<StatusPacket, ByteReadingIssues>();
        }
    }
}
