/*
 * Frames status data in ASCII text between a start marker [##:t] and an end marker [$$:t], where t
 * is a one-character record type. The nested Parser finds the first two bracketed markers, checks
 * them, and returns the bytes between them as a HeaderStatusPacket carrying t. Through
 * evaluatedCount it also reports how many input bytes the caller may drop before the next attempt.
 */
using Optional;
using Torlafen.Print.PrinterDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Torlafen.Print.StatusParsing
{
    public class HeaderStatusPacket : StatusPacket
    {
        public HeaderStatusPacket(IReadOnlyList<byte> bytes, char recordType) : base(bytes)
        {
            RecordType = recordType;
        }

        public override char RecordType { get; }


        public new class Parser : IPacketParser<StatusPacket>
        {
            public Option<StatusPacket, ByteReadingIssues> ParseBytes(IEnumerable<byte> bytes, out int evaluatedCount)
            {
                // Matches a bracket, any two characters, a colon, one character and a closing
                // bracket; in [##:S] group 1 is ## and group 2 is S.
                var regex = new Regex("\\[(..):(.)\\]");

                // ASCII decoding gives one character per byte, so string indexes below can be used
                // directly as byte offsets.
                var str = Encoding.ASCII.GetString(bytes.ToArray());

                var matches = regex.Matches(str);
                if (matches.Count < 2)
                {
                    // With fewer than two markers the whole input is counted as evaluated.
                    evaluatedCount = str.Length;
                    return Option.None<StatusPacket, ByteReadingIssues>(ByteReadingIssues.NoStatusFound);
                }

                var startMatch = matches[0];
                var endMatch = matches[1];

                var isStartValid = startMatch.Groups[1].Value == "##";
                var isEndValid = endMatch.Groups[1].Value == "$$";

                var startType = startMatch.Groups[2].Value.Single();
                var endType = endMatch.Groups[2].Value.Single();
                var isTypeValid = startType.Equals(endType);

                // In [##:S]ab[$$:S], zeroIndex is 6, the end marker starts at 8 and closeIndex is
                // 14, so the payload is the 2 bytes ab and 14 bytes are consumed.
                var zeroIndex = startMatch.Index + startMatch.Value.Length;
                var closeIndex = endMatch.Index + endMatch.Value.Length;


                // A bad start marker consumes only through itself, leaving the second marker to be
                // tried as a start next time; a bad end marker or mismatched types consume through
                // the end marker.
                if (!isStartValid)
                {
                    evaluatedCount = zeroIndex;

                }
                else if (!isEndValid)
                {
                    evaluatedCount = closeIndex;
                }
                else if (!isTypeValid)
                {
                    evaluatedCount = closeIndex;
                }
                else
                {
                    var length = endMatch.Index - zeroIndex;
                    var statusBytes = bytes.Skip(zeroIndex).Take(length).ToArray();
                    evaluatedCount = closeIndex;

                    var packet = new HeaderStatusPacket(statusBytes, startType);
                    return packet.Some<StatusPacket, ByteReadingIssues>();
                }



                // Reached only from the three rejected cases above; each has already set
                // evaluatedCount.
                return Option.None<StatusPacket, ByteReadingIssues>(ByteReadingIssues.NoStatusFound);
            }
        }
    }
}
