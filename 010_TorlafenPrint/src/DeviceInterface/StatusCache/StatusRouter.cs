using Torlafen.Print.StatusParsing;
using Optional;

namespace Torlafen.Print.DeviceInterface.StatusCache
{
    /// <summary>
    /// Each of the status routers below represents a unique way of interpreting
    /// the status packets. Status packets encapsulate some non-generic data about
    /// IO events. They can be interpreted in various ways- for instance to track
    /// the print ink levels, overall counts, feeder status, etc.
    /// </summary>
    public abstract class StatusRouter
    {
        public abstract Option<ByteReadingIssues> RouteStatus(StatusPacket bytes);
    }
}
