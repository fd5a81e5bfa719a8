using Optional;

namespace Torlafen.Print.StatusParsing
{
    /// <summary>
    /// Reads a value out of one status packet.
    /// </summary>
    public interface IByteParser<T>
    {
        Option<T, ByteReadingIssues> ParseBytes(StatusPacket packet);
    }
}
