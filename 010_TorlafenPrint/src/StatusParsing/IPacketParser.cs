using System.Collections.Generic;
using Optional;

namespace Torlafen.Print.StatusParsing
{
    /// <summary>
    /// Splits the next status packet off the front of a run of bytes. evaluatedCount tells how
    /// many bytes were used up, whether or not a packet was found.
    /// </summary>
    public interface IPacketParser<T>
    {
        Option<T, ByteReadingIssues> ParseBytes(IEnumerable<byte> bytes, out int evaluatedCount);
    }
}
