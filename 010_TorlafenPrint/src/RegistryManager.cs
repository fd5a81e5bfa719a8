/*
 * Reads the local machine registry to build three snapshots: COM ports, print queues with a port
 * info for each, and USB device instances. Each Get method returns its cached collection while
 * that collection is under UpdateFrequency old. Otherwise it rereads the registry and stores the
 * new collection with a fresh timestamp. GetPrintQueueCollection calls GetPortInfo for each queue,
 * and GetPortInfo tries the TCP/IP, Internet Print Provider and PTNet checks in that order. If
 * none match, it falls back to a USB or generic port. Tracing goes through the ITrace passed to
 * the constructor or built by WithTracing.
 */
namespace Torlafen.Print
{
    using Common.Logging;
    using Common.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Utilities;
    using FileSystem;
    using Cache;
    using Microsoft.Win32;
    using Registration;

    /// <summary>
    /// This class provides functions for performing operations on the registry
    /// </summary>
    [DebuggerDisplay("[PQCount: {PrintQueueInstances.Count}] [DeviceCount: {UsbDeviceInstances.Count}]")]
    public class RegistryManager : ISystemInformation
    {
        /// <summary>
        /// This is the maximum age a cached collection may reach before the next Get call rereads
        /// the registry. All three caches share it.
        /// </summary>
        private TimeSpan UpdateFrequency = TimeSpan.FromSeconds(5);
        /// <summary>
        /// All three Get methods treat a null cache Value as a miss, so they read the registry
        /// whenever nothing is cached.
        /// </summary>
        private StateCache<ComPortCollection> ComPortCache { get; } = new StateCache<ComPortCollection>(null, true);

        private StateCache<MyPrintQueueCollection> PrintQueueCache { get; } = new StateCache<MyPrintQueueCollection>(null, true);

        private StateCache<UsbDeviceCollection> UsbDeviceCache { get; } = new StateCache<UsbDeviceCollection>(null, true);

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistryManager"/> class.
        /// </summary>
        public RegistryManager(ITrace trace)
        {
            this.Trace = trace;
        }

        private ITrace Trace { get; }

        /// <summary>
        /// Builds a manager that traces to the given source, or to a NullTracer when the source is
        /// null.
        /// </summary>
        public static RegistryManager WithTracing(TraceSource source)
        {
            ITrace trace;

            if (source == null)
            {
                trace = new NullTracer();
            }
            else
            {
                trace = new Tracer();
                trace.AssociateSource(source);
            }

            return new RegistryManager(trace);
        }

        public ComPortCollection GetComPortCollection()
        {
            // A cache hit needs both a value and an age under UpdateFrequency. For example, a
            // value stamped 3 seconds ago is returned, while one stamped 6 seconds ago is reread.
            if (this.ComPortCache.Value != null)
            {
                if (DateTime.Now - this.ComPortCache.TimeStamp < this.UpdateFrequency)
                {
                    return this.ComPortCache.Value;
                }
            }

            this.Trace.Verbose("Refreshing com port instances from registry.");

            using var comPortsRegKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\COM Name Arbiter\Devices");

            // A missing key returns an empty collection without updating the cache, so the next
            // call reads the registry again.
            if (comPortsRegKey == null)
            {
                return new ComPortCollection(Enumerable.Empty<UsbComPort>());
            }

            var comNames = comPortsRegKey.GetValueNames();

            this.Trace.Verbose("Found com names in registry." + $" [Count: {comNames.Count()}]");

            // Each value name is a COM port name, and the name and its string value are passed to
            // ComPortInstance.Parse. Entries for which Parse returns null are dropped. ToArray
            // runs the query now, while the key is still open.
            var comPorts =
                (from comName in comNames
                let value = (string)comPortsRegKey.GetValue(comName)
                let usbDevice = ComPortInstance.Parse(comName, value)
                where usbDevice != null
                select usbDevice).ToArray();

            // Update stores the new collection together with the timestamp that later calls
            // compare against UpdateFrequency.
            this.ComPortCache.Update(new ComPortCollection(comPorts));

            return this.ComPortCache.Value;
        }

        public MyPrintQueueCollection GetPrintQueueCollection()
        {
            if (this.PrintQueueCache.Value != null)
            {
                if (DateTime.Now - this.PrintQueueCache.TimeStamp < this.UpdateFrequency)
                {
                    return this.PrintQueueCache.Value;
                }
            }

            this.Trace.Verbose("Refreshing print queue instances from registry.");

            var printQueueInstances = new List<PrintQueueInstance>();

            // Local Printers
            using var printQueuesInRegistryKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers");

            var printerQueueNames = printQueuesInRegistryKey.GetSubKeyNames();

            this.Trace.Verbose("Found print queue names in registry." + $" [RegistryCount: {printerQueueNames.Length}]");

            // Each subkey is one queue, and the subkey's name becomes the queue name.
            foreach (var printerQueueName in printerQueueNames)
            {
                using (var printerQueueRegistry = printQueuesInRegistryKey.OpenSubKey(printerQueueName))
                {
                    // Get the queue instance ID, which is nested within each printer name.
                    // This will be matched to the queueInstanceID in the ini file
                    var queueInstanceId = (string)printerQueueRegistry.GetValue("QueueInstanceId");
                    // GetValue returns null for a missing value, so driverName and portName can be
                    // null. A null or empty port name later becomes a GenericPortInfo with an
                    // empty name.
                    var driverName = (string)printerQueueRegistry.GetValue("Printer Driver");
                    var portName = (string)printerQueueRegistry.GetValue("Port");

                    // PnPData may be missing. GetPortInfo accepts a null key and then has no
                    // device instance ID.
                    using (var pnpDataKey = printerQueueRegistry.OpenSubKey("PnPData"))
                    {
                        var portInfo = this.GetPortInfo(portName, pnpDataKey);
                        printQueueInstances.Add(new PrintQueueInstance(queueInstanceId, printerQueueName, driverName, portInfo));
                    }
                }
            }

            // The cache is only updated after every queue has been read. An exception in the loop
            // therefore leaves the previous cached value in place.
            this.PrintQueueCache.Update(new MyPrintQueueCollection(printQueueInstances));

            return this.PrintQueueCache.Value;
        }

        public UsbDeviceCollection GetUsbDeviceCollection()
        {
            if (this.UsbDeviceCache.Value != null)
            {
                if (DateTime.Now - this.UsbDeviceCache.TimeStamp < this.UpdateFrequency)
                {
                    return this.UsbDeviceCache.Value;
                }
            }

            this.Trace.Verbose("Refreshing usb device instances from registry.");

            var usbDeviceInstances = new List<UsbDeviceInstance>();

            using var usbDeviceRegKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB");

            // Unlike the COM port path, a missing USB key throws RegistryException instead of
            // returning an empty collection.
            if (usbDeviceRegKey == null)
            {
                throw new RegistryException("Could not find usb devices in registry.");
            }

            // device identifier e.g. Vid_04d9&Pid_1702, VID_04D9&PID_A165, UNICOMP
            var identifierNames = usbDeviceRegKey.GetSubKeyNames();

            // The key has two levels: device identifier subkeys, and under each one, a subkey per
            // serial number.
            foreach (var identifier in identifierNames)
            {
                var identifierKey = usbDeviceRegKey.OpenSubKey(identifier);

                if (identifierKey == null)
                {
                    continue;
                }

                // If UsbDeviceIdentifier.TryParse rejects an identifier, that identifier is
                // skipped along with all of its serial number subkeys.
                if (!(UsbDeviceIdentifier.TryParse(identifier, out var usbDeviceIdentifier)))
                {
                    continue;
                }

                // usb serial no e.g. 10EC01083308BB00, 2175545
                var serialNumberNames = identifierKey.GetSubKeyNames();

                foreach (var serialNumberName in serialNumberNames)
                {
                    var serialNumberKey = identifierKey.OpenSubKey(serialNumberName);

                    if (serialNumberKey == null)
                    {
                        continue;
                    }

                    // ParentIdPrefix is null when the serial number key has no such value, and it
                    // is passed on unchanged.
                    var parentIdPrefix = (string)serialNumberKey.GetValue("ParentIdPrefix");

                    // One instance is created per identifier and serial number pair, so the same
                    // serial number under two identifiers gives two instances.
                    var usbDeviceInstance = new UsbDeviceInstance(usbDeviceIdentifier, serialNumberName, parentIdPrefix);
                    usbDeviceInstances.Add(usbDeviceInstance);
                }
            }

            this.UsbDeviceCache.Update(new UsbDeviceCollection(usbDeviceInstances));

            return this.UsbDeviceCache.Value;
        }

        /// <summary>
        /// Decides the port kind in a fixed order: empty name, comma-separated list, TCP/IP key,
        /// IPP key, \\PTI prefix, WSD prefix, then USB when a device instance ID exists, otherwise
        /// generic. Each earlier match wins. For example, a name present in both the TCP/IP and IPP
        /// keys becomes TcpIpPortInfo.
        /// </summary>
        private IPortInfo GetPortInfo(string portName, RegistryKey pnpDataKey)
        {
            // Example: a null or empty portName gives GenericPortInfo(string.Empty), and no
            // registry lookups are made.
            if (string.IsNullOrEmpty(portName))
            {
                return new GenericPortInfo(string.Empty);
            }

            // Virtual printers (such as Print To PDF, Microsoft Print to PDF, Adobe PDF, XPS Printers, etc) contain multiple ports
            // separated by commas. They don't pass the TCP/IP and other tests, so we need to check for that situation
            // and return a generic port if that is the case.            
            if (portName.Contains(","))
            {
                return new GenericPortInfo(portName);
            }

            // Is port info found in the TCP/IP key
            IPortInfo portInfo = this.TryGetTcpIpPortInfo(portName);

            if (portInfo != null)
            {
                return portInfo;
            }

            // Is port info found in the IPP key
            portInfo = this.TryGetIppPortInfo(portName);

            if (portInfo != null)
            {
                return portInfo;
            }

            // Is port a PTNet device
            portInfo = this.TryGetPTNetPortInfo(portName);
            // Because this check comes after the two registry lookups, a \\PTI name listed under
            // the TCP/IP or IPP key is not treated as PTNet.
            if (portInfo != null) return portInfo;

            // Check for the device instance
            string deviceInstanceId = null;

            // The device instance ID becomes empty when PnPData lacks the value, and stays null
            // when PnPData itself is missing. Both cases count as no device below.
            if (pnpDataKey != null)
            {
                this.Trace.Verbose("Plug and Play data key was not found.");

                deviceInstanceId = (string)pnpDataKey.GetValue("DeviceInstanceId", string.Empty);
            }

            // WSD Port Monitor
            if (portName.StartsWith("WSD"))
            {
                this.Trace.Verbose($"Port found is a WSD Port Monitor. [PortName: {portName}]");

                return new GenericPortInfo(portName);
            }

            // Not a Usb Device port
            if (string.IsNullOrEmpty(deviceInstanceId))
            {
                this.Trace.Verbose($"Port found was not TCP/IP, IPP, and did not have a device instance " +
                                   $"associated. [PortName: {portName}]");

                return new GenericPortInfo(portName);
            }

            this.Trace.Verbose($"Found a device instance associated with USB port. [PortName: {portName}] " +
                               $"[DeviceInstanceID: {deviceInstanceId}]");

            // Example: port USB001 with a DeviceInstanceId value gives UsbDevicePortInfo(USB001,
            // that ID).
            return new UsbDevicePortInfo(portName, deviceInstanceId);
        }

        /// <summary>
        /// Returns an InternetPrintProviderPortInfo only when portName matches a subkey name under
        /// the Internet Print Provider ports key. Otherwise it returns null.
        /// </summary>
        private IPortInfo TryGetIppPortInfo(string portName)
        {
            var internetPrintPath = @"SYSTEM\CurrentControlSet\Control\Print\Providers\Internet Print Provider\Ports";
            using var internetPrintProviderKey = Registry.LocalMachine.OpenSubKey(internetPrintPath);

            if (internetPrintProviderKey == null)
            {
                this.Trace.Verbose("Internet Print Provider ports registry location not found");
                return null;
            }

            var printPorts = internetPrintProviderKey.GetSubKeyNames();

            // This Contains is the LINQ method on the array, which uses exact, case-sensitive
            // string equality.
            if (!printPorts.Contains(portName))
            {
                return null;
            }

            // Bonjour ports appear to maintain the correct port name in this subkey
            // i.e. Use IPP_001372 for port name instead of IPP_001372.local
            this.Trace.Verbose($"Found a TCP port associated with port name. [PortName: {portName}]");

            return new InternetPrintProviderPortInfo(portName);
        }

        /// <summary>
        /// Only the prefix is checked, case-insensitively. The model and host name are parsed later
        /// by PTNetPortInfo and can throw at that point.
        /// </summary>
        private IPortInfo TryGetPTNetPortInfo(string portName)
        {
            // If start with '\\PTI' we are considering it a PTNet device
            if (portName.StartsWith(@"\\PTI", StringComparison.InvariantCultureIgnoreCase))
            {
                return new PTNetPortInfo(portName);
            }

            return null;
        }

        /// <summary>
        /// Looks the port up under the Standard TCP/IP Port monitor. When found, its HostName value
        /// becomes the host address.
        /// </summary>
        private IPortInfo TryGetTcpIpPortInfo(string portName)
        {
            var standardTcpIpPath = @"SYSTEM\CurrentControlSet\Control\Print\Monitors\Standard TCP/IP Port\Ports\";
            using var tcpIpPortsKey = Registry.LocalMachine.OpenSubKey(standardTcpIpPath);

            if (tcpIpPortsKey == null)
            {
                this.Trace.Verbose("TCP/IP ports registry location not found");
                return null;
            }

            // Bonjour ports in this type of ProtMonitor (Standard TCP/IP Port) contain
            // the .local part of the Bonjour name within the HostName
            // i.e. IPP_00137e44619d for port name instead of IPP_001372.local
            // Required for the driver to function properly, however
            // trouble may occur in rare cases for an unusual user-created printer name
            var printPorts = tcpIpPortsKey.GetSubKeyNames();

            // The match is exact and case-sensitive, as in the IPP lookup.
            if (!printPorts.Contains(portName))
            {
                return null;
            }

            // The HostName value is read from the subkey named after the port.
            var tcpHostName = (string)tcpIpPortsKey.OpenSubKey(portName).GetValue("HostName");

            // Bonjour printers replace upper case letters with lower case when
            // communicating with the printer, so the lower case letters are required
            // to communicate with Bonjour printers in some cases
            // i.e. brn3078ba96e56f.local instead of BRN3078BA96E56F.local
            tcpHostName = tcpHostName.ToLower();

            this.Trace.Verbose($"Found a TCP port associated with port name. [PortName: " +
                               $"{portName}] [HostAddress: {tcpHostName}]");

            return new TcpIpPortInfo(portName, tcpHostName);
        }
    }
}
