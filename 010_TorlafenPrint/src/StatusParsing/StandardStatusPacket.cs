/*
 * Recognises the standard status frame, StartOfHeading, a length byte, data, a checksum byte and
 * EndOfTransmission, and wraps it as a StandardStatusPacket whose record type is the byte after
 * the length. The Parser checks the start byte, the end byte and the checksum in that order and
 * reports through evaluatedCount how many bytes the caller may drop.
 */
using Optional;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.StatusParsing
{
    public class StandardStatusPacket : StatusPacket
    {
        internal StandardStatusPacket(IReadOnlyList<byte> bytes) : base(bytes)
        {            
        }

        public override char RecordType => (char)Bytes[2];

        public new class Parser : IPacketParser<StatusPacket>
        {
            public Option<StatusPacket, ByteReadingIssues> ParseBytes(IEnumerable<byte> nextBytes, out int evaluatedCount)
            {
                StatusPacket? packet = null;

                byte start = (byte)Ascii.StartOfHeading;
                byte end = (byte)Ascii.EndOfTransmission;

                // At least five bytes must be present; shorter input reports NoStatusFound and
                // counts all of it as evaluated.
                var hasMoreBytes = nextBytes
                    .Skip(4)
                    .Any();

                if (!hasMoreBytes)
                {
                    evaluatedCount = nextBytes.Count();
                    return packet.SomeNotNull().WithException(ByteReadingIssues.NoStatusFound);
                }


                if (nextBytes.Take(1).First() != start)
                {
                    evaluatedCount = 1;
                    return packet.SomeNotNull().WithException(ByteReadingIssues.ValidationFailed);
                }
                
                var startBytes = nextBytes.Skip(1).FirstOrDefault();
                // The length byte counts everything after itself; e.g. a length of 5 gives a
                // 7-byte frame with the checksum at index 5 and EndOfTransmission at index 6.
                int size = startBytes + 1 + 1;

                // If fewer bytes have arrived than announced, Take returns what is there and its
                // last byte is checked as the end marker.
                var statusBytes = nextBytes.Take(size).ToArray();
                var finalByte = statusBytes[statusBytes.Length - 1];                

                if (finalByte != end)
                {
                    // End and checksum failures both skip two bytes, the start byte and the length
                    // byte.
                    evaluatedCount = 2;
                    return packet.SomeNotNull().WithException(ByteReadingIssues.ValidationFailed);
                }

                var crc = statusBytes[statusBytes.Length - 2];
                // The expected checksum is computed from the frame starting at the length byte and
                // compared with the byte just before EndOfTransmission.
                var crcTrue = ByteSequence.SimpleAdditionChecksum(statusBytes, 1, startBytes - 1);

                if (crc != crcTrue)
                {
                    evaluatedCount = 2;
                    return packet.SomeNotNull().WithException(ByteReadingIssues.ValidationFailed);
                }

                packet = new StandardStatusPacket(statusBytes);
                evaluatedCount = statusBytes.Length;

                return packet.Some<StatusPacket, ByteReadingIssues>();

            }
        }
    }
}
