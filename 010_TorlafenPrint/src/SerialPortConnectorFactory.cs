/*
 * Builds connectors for USB-backed serial ports whose VID/PID is registered and whose port name
 * the operating system currently reports, each wrapping a ComPortApi and carrying no print queue.
 */
namespace Torlafen.Print
{
    using Torlafen.Common.Logging;
    using Torlafen.Print.Connection;
    using Torlafen.Print.Enumeration;
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Linq;

    public class SerialPortConnectorFactory : IDeviceConnectorFactory
    {
        public SerialPortConnectorFactory(ConstructorRegistry printerRegistry, RegistryManager registryManager, ITrace trace)
        {
            this.PrinterRegistry = printerRegistry;
            this.RegistryManager = registryManager;
            this.Trace = trace;
        }

        public PortTypes PortType
        {
            get => PortTypes.SerialPort;
        }

        public ConstructorRegistry PrinterRegistry { get; }

        public RegistryManager RegistryManager { get; }

        public ITrace Trace { get; }

        public IEnumerable<DeviceConnector> GetDeviceConnectors()
        {
            // Port names and the COM port collection are read once, when the method is called; the
            // returned query filters them lazily each time it is enumerated.
            string[] names = SerialPort.GetPortNames();
            var comPorts = this.RegistryManager.GetComPortCollection();

            // Plain COM ports are dropped by OfType, and a registry entry whose name is not among
            // the live port names is dropped as well.
            return comPorts
                .OfType<UsbComPort>()
                .Where(usb => this.PrinterRegistry.IsVidPidRegistered(usb.UsbDevice.Identifier))
                .Where(com => names.Contains(com.PortName))
                .Select(com => new Connections.ComPortApi(com, Trace, null))
                .Select(com => new DeviceConnector(null, com));
        }
    }
}
