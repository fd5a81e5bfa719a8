/*
 * Describes a network-attached device by IP address and can be compared for equality. The async
 * online check takes a flag that controls whether errors are logged.
 */
using System.Net;
using System.Threading.Tasks;

namespace Torlafen.Print.Connections.TcpPrinter
{
    public interface ITcpConnectionInfo : System.IEquatable<ITcpConnectionInfo>, IDeviceInstance
    {
        IPAddress IpAddress { get; }
        Task<bool> CheckIsOnlineAsync(bool logErrors);
    }
}
