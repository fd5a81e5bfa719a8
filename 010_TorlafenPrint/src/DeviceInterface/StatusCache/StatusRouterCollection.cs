/*
 * Tries routers in list order and stops at the first one that reports no issue for a packet.
 */
using System.Collections.Generic;
using Optional;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Print.DeviceInterface.StatusCache
{
    public class StatusRouterCollection
    {
        public IList<StatusRouter> Routers { get; } = new List<StatusRouter>();
        public Option<ByteReadingIssues> RouteStatus(StatusPacket bytes)
        {
            foreach (StatusRouter router in Routers)
            {
                // A router that returns an issue has not handled the packet, so the next router is
                // tried. If every router fails, or the list is empty, NoStatusFound results.
                if (router.RouteStatus(bytes).HasValue) continue;
                return Option.None<ByteReadingIssues>();
            }

            return ByteReadingIssues.NoStatusFound.Some();
        }
    }
}
