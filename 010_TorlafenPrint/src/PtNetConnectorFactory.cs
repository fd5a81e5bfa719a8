/*
 * Yields a PTNet connector for each installed print queue whose driver is registered and whose
 * port is a PTNet port, pairing the queue with a PtNetApi built from the queue name and port info.
 * The method is an iterator, so the print queue collection is queried only when the result is
 * enumerated, and again on every enumeration.
 */
namespace Torlafen.Print
{
    using Torlafen.Common.Logging;
    using Torlafen.Print.Connection;
    using Torlafen.Print.Connections;
    using Torlafen.Print.Connections.PTNet;
    using Torlafen.Print.Enumeration;
    using System.Collections.Generic;
    using System.Linq;

    public class PtNetConnectorFactory : IDeviceConnectorFactory
    {
        public PtNetConnectorFactory(ConstructorRegistry printerRegistry, RegistryManager registryManager, ITrace trace)
        {
            this.PrinterRegistry = printerRegistry;
            this.RegistryManager = registryManager;
            this.Trace = trace;
        }

        public PortTypes PortType
        {
            get => PortTypes.PTNet;
        }

        public ConstructorRegistry PrinterRegistry { get; }

        public RegistryManager RegistryManager { get; }

        public ITrace Trace { get; }

        public IEnumerable<DeviceConnector> GetDeviceConnectors()
        {
            var allPrintQueues = this.RegistryManager.GetPrintQueueCollection();
            var ptNetQueues = allPrintQueues.Where(i => this.PrinterRegistry.IsDriverRegistered(i.DriverName));

            foreach (var pq in ptNetQueues)
            {
                var targetPortInfo = pq.PortInfo;
                var ptNetPortInfo = targetPortInfo as PTNetPortInfo;
                // Queues with a registered driver but another port type are skipped rather than
                // treated as errors.
                if (ptNetPortInfo == null)
                {
                    continue;
                }

                var connection = new Connections.PTNet.PtNetApi(pq.QueueName, ptNetPortInfo, this.Trace);

                yield return new DeviceConnector(pq, connection);
            }
        }
    }
}
