/*
 * Recognises the legacy status frame, which begins with 0x1B, 0x04 and a size byte followed by
 * that many bytes, and wraps it as a LegacyStatusPacket. The record type is the first byte after
 * the three-byte header. The Parser reports through evaluatedCount how many input bytes it
 * consumed or skipped, so the caller can advance.
 */
using System.Collections.Generic;

using System.Linq;
using Optional;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.StatusParsing
{
    public class LegacyStatusPacket : StatusPacket
    {
        public LegacyStatusPacket(IReadOnlyList<byte> bytes) : base(bytes)
        {
            
        }

        public override char RecordType => (char)Bytes[3];

        public new class Parser : IPacketParser<StatusPacket>
        {            
            public Parser()
            {                
            }

            public Option<StatusPacket, ByteReadingIssues> ParseBytes(IEnumerable<byte> nextBytes, out int evaluatedCount)
            {
                StatusPacket? packet = null;

                byte start = 0x1B;
                byte commandChar = 0x04;

                // At least six bytes must be present; shorter input reports NoStatusFound and
                // counts all of it as evaluated.
                var hasMoreBytes = nextBytes
                    .Skip(5)
                    .Any();

                if (!hasMoreBytes)
                {
                    evaluatedCount = nextBytes.Count();
                    // packet is still null here, so SomeNotNull yields None and WithException
                    // attaches the issue; the same holds for each early return.
                    return packet.SomeNotNull().WithException(ByteReadingIssues.NoStatusFound);
                }

                var startBytes = nextBytes.Take(3).ToArray();
                if (startBytes[0] != start)
                {
                    // A wrong first byte skips one byte and a wrong second byte skips two, so
                    // scanning resumes just past the bad byte.
                    evaluatedCount = 1;
                    return packet.SomeNotNull().WithException(ByteReadingIssues.ValidationFailed);
                }
                if (startBytes[1] != commandChar)
                {
                    evaluatedCount = 2;
                    return packet.SomeNotNull().WithException(ByteReadingIssues.ValidationFailed);
                }

                byte size = startBytes[2];
                // The size byte counts only the bytes after the header; e.g. a size of 5 needs 8
                // bytes in total.
                int length = size + 2 + 1;
                var statusBytes = nextBytes.Take(length).ToArray();

                if (statusBytes.Length != length)
                {
                    // When fewer bytes have arrived than the size byte announces, only the three
                    // header bytes are counted as evaluated.
                    evaluatedCount = 3;
                    return packet.SomeNotNull().WithException(ByteReadingIssues.IncorrectSize);
                }
                
                packet = new LegacyStatusPacket(statusBytes);
                evaluatedCount = statusBytes.Length;

                return packet.Some<StatusPacket, ByteReadingIssues>();
            }
        }
    }
}
