/*
 * Collects USB printer connectors from installed print queues and from USB devices that have a
 * registered VID/PID but no print queue. It reads queues, USB devices and COM ports from
 * RegistryManager once per call and keeps the devices left after FilterSerialPorts whose VID/PID
 * is registered. It then removes from that set each device that an installed queue connects to.
 * The RefreshType flags decide whether installed connectors, the leftover detected devices, or
 * both are returned.
 */
namespace Torlafen.Print
{
    using Torlafen.Common.Logging;
    using Torlafen.Print.Connection;
    using Torlafen.Print.Enumeration;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class UsbDeviceConnectorFactory : IDeviceConnectorFactory
    {
        public UsbDeviceConnectorFactory(
            ConstructorRegistry printerRegistry,
            RefreshTypes refreshType,
            RegistryManager registryManager,
            ITrace trace)
        {
            this.PrinterRegistry = printerRegistry;
            this.RefreshType = refreshType;
            this.RegistryManager = registryManager;
            this.Trace = trace;
        }

        public ConstructorRegistry PrinterRegistry { get; }

        public RefreshTypes RefreshType { get; }

        public RegistryManager RegistryManager { get; }

        public ITrace Trace { get; }

        public PortTypes PortType
        {
            get => PortTypes.USB;
        }

        public IEnumerable<DeviceConnector> GetDeviceConnectors()
        {
            var allPrintQueues = this.RegistryManager.GetPrintQueueCollection();
            var allUsbDevices = this.RegistryManager.GetUsbDeviceCollection();
            var allComPorts = this.RegistryManager.GetComPortCollection();

            // Candidate detected devices; kept as a list because the installed pass below removes
            // entries from it.
            var unconnectedDevices = allUsbDevices.FilterSerialPorts(allComPorts).Where(usb => this.PrinterRegistry.IsVidPidRegistered(usb.Identifier)).ToList();
            var connectors = new List<DeviceConnector>();

            // Must run before the detected pass, since it prunes unconnectedDevices.
            if (this.RefreshType.HasFlag(RefreshTypes.Installed))
            {
                foreach (var printQueue in allPrintQueues)
                {
                    var targetPortInfo = printQueue.PortInfo;
                    var usbPortInfo = targetPortInfo as UsbDevicePortInfo;
                    if (usbPortInfo == null)
                    {
                        continue;
                    }

                    var driverIsRegistered = this.PrinterRegistry.IsDriverRegistered(printQueue.DriverName);
                    var matchingDevice = allUsbDevices.GetMatchingDeviceInstance(usbPortInfo.DeviceInstanceId);

                    // A queue is kept if either its driver or its matched device's VID/PID is
                    // registered; with no matching device instance, only the driver check can
                    // pass.
                    var isVidPidRegistered = matchingDevice != null && this.PrinterRegistry.IsVidPidRegistered(matchingDevice.Identifier);
                    if (!driverIsRegistered && !isVidPidRegistered)
                    {
                        continue;
                    }

                    try
                    {
                        // Failures building the connection are logged and the queue skipped, so
                        // other queues are still processed.
                        var printer = Connection.UsbCalviTiapi.FromPortInfo(usbPortInfo, this.RegistryManager, this.Trace);
                        var device = printer.DeviceInstance;

                        // Removing the device keeps it from being reported again as a detected
                        // connection without a queue.
                        if (device != null)
                        {
                            unconnectedDevices.Remove(device);
                        }
                        this.Trace.Verbose($"Found installed USB connection. [Connection: {printer}] [PrintQueue: {printQueue}]");
                        connectors.Add(new DeviceConnector(printQueue, printer));
                    }
                    catch (Exception e)
                    {
                        this.Trace.Warning(ExceptionMessage.Handled(e, $"Could not create connection for print queue due to exception. [PrintQueue: {printQueue}]"));
                        continue;
                    }
                }
            }

            if (this.RefreshType.HasFlag(RefreshTypes.Detected))
            {
                foreach (var device in unconnectedDevices)
                {
                    // Detected devices get a connection built directly from the device and a null
                    // print queue.
                    IConnectToDevice connection = new Connection.UsbCalviTiapi(device, this.Trace);
                    this.Trace.Verbose($"Found detected USB connection. [Connection: {connection}]");
                    connectors.Add(new DeviceConnector(null, connection));
                }
            }

            this.Trace.Verbose($"Found USB connections. [Count: {connectors.Count}]");
            return connectors;
        }
    }
}
