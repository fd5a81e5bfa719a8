/*
 * Collects TCP/IP printer connectors from two sources: installed print queues with a TCP/IP port
 * and a registered driver, and ARP table entries whose MAC address carries a fixed OUI. The
 * RefreshType flags choose which sources are used. The installed pass removes ARP entries matched
 * by IP address, so a printer that is both installed and on the network is reported once, with its
 * print queue. Whatever is left in the ARP list becomes detected connectors without a queue.
 */
namespace Torlafen.Print
{
    using Torlafen.Common.Logging;
    using Torlafen.Print.Connection;
    using Torlafen.Print.Connections;
    using Torlafen.Print.Connections.TcpPrinter;
    using Torlafen.Print.Enumeration;
    using Torlafen.Print.Primitives;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    public class TcpIpConnectorFactory : IDeviceConnectorFactory
    {
        public TcpIpConnectorFactory(
            ConstructorRegistry printerRegistry,
            RefreshTypes refreshType,
            RegistryManager registryManager,
            ITrace trace)
        {
            this.PrinterRegistry = printerRegistry;
            this.RefreshType = refreshType;
            this.RegistryManager = registryManager;
            this.Trace = trace;
            // The explorer is created once per factory and reused for every ARP table read.
            this.NetworkExplorer = new NetworkExplorer(this.Trace);
        }

        public NetworkExplorer NetworkExplorer { get; }

        public ConstructorRegistry PrinterRegistry { get; }

        public RefreshTypes RefreshType { get; }

        public RegistryManager RegistryManager { get; }

        public ITrace Trace { get; }

        public PortTypes PortType
        {
            get => PortTypes.TCP_IP;
        }

        /// <summary>
        /// Retrieves a list of DeviceConnectors for the currently detected TCP/IP Devices.
        /// </summary>
        /// <returns>List of DeviceConnectors for the currently detected TCP/IP Devices.</returns>
        public IEnumerable<DeviceConnector> GetDeviceConnectors()
        {
            var allPrintQueues = this.RegistryManager.GetPrintQueueCollection();

            // Filled eagerly, so the ARP table and queues are read once per call and the caller
            // gets a fixed snapshot.
            var connectors = new List<DeviceConnector>();

            // Find all printers from TCP protocol in the arp table by looking for the embedded
            // device's OUI.
            List<ArpEntry> arpEntries = this.NetworkExplorer.GetArpTable()
                .Where(arp => arp.MacAddress.CompareOui(0xAC, 0x8B, 0x9C))
                .ToList();

            // This pass must run before the detected pass because it prunes arpEntries.
            if (this.RefreshType.HasFlag(RefreshTypes.Installed))
            {
                foreach (var printQueue in allPrintQueues)
                {
                    // Any failure on one queue is logged and that queue skipped, so one bad port
                    // does not stop enumeration of the rest.
                    try
                    {
                        var targetPortInfo = printQueue.PortInfo;
                        var tcpPortInfo = targetPortInfo as TcpIpPortInfo;
                        if (tcpPortInfo == null)
                        {
                            continue;
                        }

                        if (!this.PrinterRegistry.IsDriverRegistered(printQueue.DriverName))
                        {
                            continue;
                        }

                        ITcpConnectionInfo tcpConnection;
                        var isIpAddress = IPAddress.TryParse(tcpPortInfo.HostAddress, out var portAddress);
                        if (isIpAddress)
                        {
                            tcpConnection = new SimpleIpConnectionInfo(portAddress, this.Trace);
                            // Only literal IP hosts are matched against the ARP list; a queue
                            // addressed by hostname leaves its ARP entry in place.
                            var arpEntry = arpEntries.FirstOrDefault(arp => arp.IpAddress.Equals(portAddress));
                            if (arpEntry != null)
                            {
                                arpEntries.Remove(arpEntry);
                            }
                        }
                        else if (TcpUtilities.IsValidDnsHostname(tcpPortInfo.HostAddress))
                        {
                            tcpConnection = new CachedDnsConnectionInfo(new DnsHostname(tcpPortInfo.HostAddress), this.Trace);
                        }
                        else
                        {
                            // Host address could be used by software to send print jobs that is not a valid IP
                            // address or DNS host name (i.e., Temporarily change host name while using embedded web 
                            // server....see PrinterMO).
                            continue;
                        }

                        var connection = new TcpCalviTiaPI(tcpConnection, this.Trace);
                        this.Trace.Verbose($"Found installed TCP connection. [Connection: {connection}] [PrintQueue: {printQueue}]");
                        connectors.Add(new DeviceConnector(printQueue, connection));
                    }
                    catch (Exception e)
                    {
                        this.Trace.Warning(ExceptionMessage.Handled(e, $"Could not create connection for print queue due to exception. [PrintQueue: {printQueue}]"));
                        continue;
                    }
                }
            }

            // All detected printers
            if (this.RefreshType.HasFlag(RefreshTypes.Detected))
            {
                // Each ARP entry still left here was not matched by IP to an installed queue, so
                // it gets an IP-only connection and a null print queue.
                if (arpEntries != null)
                {
                    foreach (var arpEntry in arpEntries)
                    {
                        var connection = new TcpCalviTiaPI(new SimpleIpConnectionInfo(arpEntry.IpAddress, this.Trace), this.Trace);
                        this.Trace.Verbose($"Found detected TCP connection. [Connection: {connection}]");
                        connectors.Add(new DeviceConnector(null, connection));
                    }
                }
            }

            // With neither refresh flag set the list is empty, though the ARP table and queues
            // have still been read.
            this.Trace.Verbose($"Found tcp connections. [Count: {connectors.Count}]");
            return connectors;
        }
    }
}
