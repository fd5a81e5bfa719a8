/*
 * Produces the device connectors for the single port type named by PortType.
 */
using System.Collections.Generic;

namespace Torlafen.Print.Enumeration
{
    public interface IDeviceConnectorFactory
    {
        PortTypes PortType { get; }
        IEnumerable<DeviceConnector> GetDeviceConnectors();
    }
}
