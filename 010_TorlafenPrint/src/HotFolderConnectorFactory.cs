/*
 * Turns device directories found under a hot-folder root into proxy connectors, creating one
 * client per directory the first time it is seen and reusing it afterwards. Each call to
 * GetDeviceConnectors enumerates the root, adds clients for new directories and returns connectors
 * for everything cached so far. The factory owns the adapters it creates and disposes them in
 * Dispose, so it should be disposed only once the connectors it handed out are no longer used.
 */
namespace Torlafen.Print
{
    using Torlafen.Common.Logging;
    using Torlafen.Print.Connections.HotFolder;
    using Torlafen.Print.Connections.Proxy;
    using Torlafen.Print.Enumeration;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class HotFolderConnectorFactory : IDeviceConnectorFactory, IDisposable
    {
        public HotFolderConnectorFactory(HotFolderRootDirectory rootDirectory, string clientName, ITrace trace)
        {
            this.RootDirectory = rootDirectory;
            this.ClientName = clientName;
            this.Trace = trace;
        }

        public string ClientName { get; }

        public PortTypes PortType { get; } = PortTypes.Proxy;

        public HotFolderRootDirectory RootDirectory { get; }

        public ITrace Trace { get; }

        /// <summary>
        /// Cache keyed by device directory; an entry is added once and never removed, so each
        /// directory gets a single client and a single connection request.
        /// </summary>
        private Dictionary<HotFolderDeviceDirectory, ProxyClientConnectionAdapter> ManagedClients { get; } = new Dictionary<HotFolderDeviceDirectory, ProxyClientConnectionAdapter>();

        public void Dispose()
        {
            // Connectors returned earlier share these adapters, so they stop working once this
            // loop has disposed them.
            foreach (ProxyClientConnectionAdapter adapter in this.ManagedClients.Values)
            {
                adapter.Dispose();
            }
        }

        public IEnumerable<DeviceConnector> GetDeviceConnectors()
        {
            // Detect new device directories that do not have an associated client (managed client).
            // New device directories will be detected every time this method is called.
            IReadOnlyList<HotFolderDeviceDirectory> deviceDirectories = this.RootDirectory.EnumerateDeviceDirectories();
            foreach (var deviceDirectory in deviceDirectories)
            {
                if (this.ManagedClients.ContainsKey(deviceDirectory))
                {
                    continue;
                }

                // Create and cache the managed client for the device directory.
                var clientDirectory = deviceDirectory.CreateClient(this.ClientName);
                var proxyConnection = new HotFolderConnectionClient(clientDirectory, this.Trace);
                var adapter = new ProxyClientConnectionAdapter(proxyConnection);
                // The adapter is cached before the request is sent, so a later call skips this
                // directory even if the request below throws.
                this.ManagedClients.Add(deviceDirectory, adapter);

                // Request a connection every time a device is detected. Be aware...
                // If a connection (client/server) is destroyed and recreated, then the 
                // client and server will need to be managed and not only deleted and
                // recreated. This is because this bit of code is run every time a new
                // device is detected, not just seen for the first time. The subsequent
                // requests will clutter up the client directory with unnecessary 
                // duplicate directories/files.
                proxyConnection.RequestConnection();
            }

            // Return an array so that the results are readonly.
            var deviceConnectors = this.ManagedClients.Select(kvp => kvp.Value)
                                                    .Select(adapter => new DeviceConnector(null, adapter))
                                                    .ToArray();
            // The result covers every cached adapter, including directories that this enumeration
            // no longer returned, and no connector carries a print queue.
            return deviceConnectors;
        }
    }
}
