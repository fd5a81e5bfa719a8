/*
 * Holds a TCP/IP port name and the host address RegistryManager read for it.
 */
namespace Torlafen.Print
{
    using System.Diagnostics;

    [DebuggerDisplay("{ToString()}")]
    public record TcpIpPortInfo(string PortName, string HostAddress) : IPortInfo
    {
    }
}
