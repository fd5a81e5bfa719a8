/*
 * Chooses the byte-level device connection for a system print queue by matching the runtime type
 * of its port info. USB, TCP/IP and PTNet ports each get their own connection type, and any other
 * port type yields null.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Connections.PTNet;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Connections
{
    internal class ConnectionFactory : IConnectionFactory
    {
        private ISystemInformation RegistryManager { get; }

        public ConnectionFactory(ISystemInformation registryManager)
        {
            RegistryManager = registryManager;
        }

        public IConnectToDevice CreateBytesConnectionStrategy(PrintQueueInstance systemPrinter, ITrace trace)
        {
            var portInfo = systemPrinter.PortInfo;
            switch (portInfo)
            {
                case UsbDevicePortInfo usb:
                    // Only the USB path uses the system-information dependency held by this
                    // factory.
                    return UsbCalviTiapi.FromPortInfo(usb, RegistryManager, trace);
                case TcpIpPortInfo tcp:
                    return TcpCalviTiaPI.FromPortInfo(tcp, trace);
                case PTNetPortInfo pt:
                    return new PtNetApi(pt.GetHostName(), pt.GetPtNetModel());
                // An unrecognized port type returns null rather than throwing, so callers get no
                // connection.
                default:
                    return null;
            }
        }
    }
}
