using Optional;
using Torlafen.Print.Cache;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Print.DeviceInterface.StatusCache
{
    /// <summary>
    /// Parses a packet into T and puts the value in the cache. Returns the issue when the packet
    /// is not a T.
    /// </summary>
    public class ParsableBytesRouter<T> : StatusRouter
    {
        public ParsableBytesRouter(ICache<T> cache, IByteParser<T> parser)
        {
            Cache = cache;
            Parser = parser;
        }

        public ICache<T> Cache { get; }

        public IByteParser<T> Parser { get; }

        public override Option<ByteReadingIssues> RouteStatus(StatusPacket bytes)
        {
            return Parser.ParseBytes(bytes).Match(
                value =>
                {
                    Cache.Update(value);
                    return Option.None<ByteReadingIssues>();
                },
                issue => issue.Some());
        }
    }
}
