/*
 * Keeps a cache of discovered printers and other devices, and rebuilds it on demand from the
 * connectors that the registered factories report. Each refresh resolves every connector
 * concurrently through ResolvePrinter. ResolvePrinter shares one in-flight task among equal
 * connections. RefreshPrinter then either updates the cached device for that connection or builds
 * a new one from a registration chosen by print-queue driver or by VID/PID. After all tasks
 * finish, watched entries whose TimeStamp predates the refresh start are disposed and removed.
 * Three lists hold shared state, each under its own lock: the device cache, TCP connections marked
 * bad, and resolutions in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Cache;
using Torlafen.Print.Connection;
using Torlafen.Print.Connections;
using Torlafen.Print.Connections.PTNet;
using Torlafen.Print.Connections.TcpPrinter;
using Torlafen.Print.Enumeration;
using Torlafen.Print.Primitives;
using Torlafen.Print.Printers;
using Torlafen.Print.Registration;
using Torlafen.Print.Registration.DeviceFactory;

namespace Torlafen.Print
{
    /// <summary>
    /// Raises DeviceAdded and DeviceRemoved as the cache changes, and disposes both the factories
    /// and the cached devices when it is disposed.
    /// </summary>
    public class DeviceCollection : IDeviceCollection, IDisposable
    {
        /// <summary>
        /// Handlers are invoked through OnDeviceAdded and OnDeviceRemoved, which log any exception
        /// a handler throws instead of letting it reach the refresh.
        /// </summary>
        public event EventHandler<IDevice> DeviceAdded;
        public event EventHandler<IDevice> DeviceRemoved;

        /// <summary>
        /// The source of connectors for refreshes; RefreshDevicesAsync uses only the first factory
        /// whose PortType matches.
        /// </summary>
        public IList<IDeviceConnectorFactory> ConnectorFactoryCollection { get; } =
            new List<IDeviceConnectorFactory>();

        /// <summary>
        /// Guarded by CachedPrinterLock; the helpers that read it without locking expect their
        /// caller to hold that lock.
        /// </summary>
        private List<ValidatedObject<IDevice>> CachedDevices { get; } = new List<ValidatedObject<IDevice>>();

        /// <summary>
        /// TCP connection infos whose info page failed with CommunicationFailed or InvalidFormat.
        /// CreateTcpDevice skips them until a print queue with a registered driver turns up for
        /// them. Locked on the list itself.
        /// </summary>
        private List<ITcpConnectionInfo> BadConnections { get; } = new List<ITcpConnectionInfo>();

        private object CachedPrinterLock { get; } = new object();

        private object DuplicateLock { get; } = new object();

        /// <summary>
        /// In-flight resolutions, so that concurrent refreshes of equal connections await one task
        /// instead of probing the device twice. Locked on the list itself.
        /// </summary>
        private List<DeviceResolution> ResolvingConnections { get; } = new List<DeviceResolution>();

        /// <summary>
        /// Only callable from within the assembly; it stores its arguments and does no discovery,
        /// so the cache stays empty until a refresh runs.
        /// </summary>
        internal DeviceCollection(
            ISystemInformation systemInformation,
            ConstructorRegistry registrations,
            RefreshTypes type,
            ITrace trace)
        {
            RegistryManager = systemInformation;
            PrinterRegistry = registrations;
            RefreshType = type;
            Trace = trace;
        }

        private ConstructorRegistry PrinterRegistry { get; }

        private ISystemInformation RegistryManager { get; }

        private ITrace Trace { get; }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it while a refresh adds or
        /// removes devices.
        /// </summary>
        public IEnumerable<IDevice> GetDeviceCollection()
        {
            lock (CachedPrinterLock)
                return CachedDevices.Select(c => c.Value).ToList();
        }

        /// <summary>
        /// The device goes into the cache under the lock, but DeviceAdded is raised after the lock
        /// is released.
        /// </summary>
        private void AddDevice(IDevice newDevice)
        {
            lock (CachedPrinterLock)
                CachedDevices.Add(new ValidatedObject<IDevice>(newDevice));
            OnDeviceAdded(newDevice);
        }

        /// <summary>
        /// Lazy query over CachedDevices; the caller must hold CachedPrinterLock and materialise
        /// the result before releasing it.
        /// </summary>
        private IEnumerable<ValidatedObject<IDevice>> GetManagedByPortType(PortTypes portType)
        {
            return CachedDevices.Where(cd => cd.Value.Connection.PortType == portType);
        }

        /// <summary>
        /// Matches with Equals rather than by reference, so a freshly built connection object finds
        /// the device cached for an equal connection. The caller must hold CachedPrinterLock.
        /// </summary>
        private ValidatedObject<IDevice> GetManagedConnection(IConnectToDevice connection)
        {
            return CachedDevices.Where(cd => Equals(cd.Value.Connection, connection)).FirstOrDefault();
        }

        private void OnDeviceAdded(IDevice newDevice)
        {
            try
            {
                DeviceAdded?.Invoke(this, newDevice);
            }
            catch (Exception e)
            {
                Trace.Error(ExceptionMessage.Handled(e, "Exception thrown in DeviceAdded event handler."));
            }
        }

        private void OnDeviceRemoved(IDevice device)
        {
            try
            {
                DeviceRemoved?.Invoke(this, device);
            }
            catch (Exception e)
            {
                Trace.Error(ExceptionMessage.Handled(e, "Exception thrown in DeviceRemoved event handler."));
            }
        }

        /// <summary>
        /// Called from RefreshPrintersAsync while CachedPrinterLock is held, so DeviceRemoved
        /// handlers run inside that lock. They receive a device on which Dispose has already been
        /// called.
        /// </summary>
        private void RemoveDevice(ValidatedObject<IDevice> device)
        {
            device.Value.Dispose();
            CachedDevices.Remove(device);
            OnDeviceRemoved(device.Value);
        }

        /// <summary>
        /// Builds a device for a TCP connection. The registration comes from the info page's
        /// VID/PID, or from the print queue driver when the page cannot be read. Returns null for
        /// bad or duplicate connections and for any failure. It may mark the connection bad, or
        /// clear that mark.
        /// </summary>
        private async Task<IDevice> CreateTcpDevice(TcpCalviTiaPI connection, PrintQueueInstance printQueue,
            MyPrintQueueCollection printQueues)
        {
            bool isBadConnection;
            // The flag is read under the lock but acted on after it, so the list may change
            // between this check and the removal below.
            lock (BadConnections)
                isBadConnection = BadConnections.Any(c => c.Equals(connection.ConnectionInfo));
            if (isBadConnection)
            {
                // A bad connection is retried only when a queue with a registered driver exists.
                // Without one, it is rejected without touching the network.
                if (printQueue != null && PrinterRegistry.IsDriverRegistered(printQueue.DriverName))
                {
                    Trace.Warning(
                        $"Previously bad connection now has a valid print queue. Whitelisting. [Connection: {connection}] [PrintQueue: {printQueue}]");
                    lock (BadConnections)
                        BadConnections.Remove(connection.ConnectionInfo);
                }
                else
                {
                    return null;
                }
            }

            Trace.Verbose($"Creating a printer object from a tcp connection. [Connection: {connection}]");

            Optional.Option<IDeviceFactory> maybeRegistration;
            try
            {
                Trace.Verbose(
                    $"Getting info page to create TCP printer. [Connection: {connection}] [PrintQueue: {printQueue}]");
                // Match takes the success branch (info page) or the failure branch
                // (ConnectionIssues). Each branch yields an optional registration, and
                // MaybeCreateAsync below acts on it.
                maybeRegistration = (await connection.TryGetInfoPageAsync().ConfigureAwait(false)).Match(page =>
                {
                    lock (ResolvingConnections)
                    {
                        // Skips this connection when a different connection object that is equal
                        // to it is already resolving. The reference check keeps this resolution's
                        // own entry from counting as a duplicate.
                        var duplicate = ResolvingConnections.FirstOrDefault(c =>
                            !ReferenceEquals(c.Connection, connection) && Equals(connection, c.Connection));
                        if (duplicate != null)
                        {
                            Trace.Info(
                                $"Found a duplicate resolution after getting info page. [ThisConnection: {connection}] [OtherConnection: {duplicate.Connection}]");
                            return Optional.Option.None<IDeviceFactory>();
                        }
                    }

                    // The identifier comes from the page's Vid and Pid. If no queue was supplied,
                    // one is matched by the page's host name or the connection's IP.
                    var identifier = new UsbDeviceIdentifier(page.Vid, page.Pid);
                    if (printQueue == null)
                    {
                        printQueue = printQueues.MatchDeviceNameOrIp(page.HostName, connection.ConnectionInfo.IpAddress);
                    }
                    return PrinterRegistry.GetRegistrationByVidPid(identifier);
                }, issues =>
                {
                    // Example: the page read fails with CommunicationFailed and there is no queue.
                    // The connection info is then added to BadConnections, and later refreshes
                    // return null early until a usable queue appears.
                    if (printQueue == null || !PrinterRegistry.IsDriverRegistered(printQueue.DriverName))
                    {
                        switch (issues)
                        {
                            case ConnectionIssues.CommunicationFailed:
                            case ConnectionIssues.InvalidFormat:
                                Trace.Warning($"Registering bad connection. [Connection: {connection}]");
                                lock (BadConnections)
                                    BadConnections.Add(connection.ConnectionInfo);
                                break;
                            default:
                                Trace.Verbose($"Failed to create detected IP printer. [Connection: {connection}]");
                                break;
                        }
                        return Optional.Option.None<IDeviceFactory>();
                    }
                    // With a queue whose driver is registered, a failed info page still produces a
                    // device through the driver's registration.
                    Trace.Verbose($"Device was not found when creating TCP printer. Getting from Print Queue driver. [PrintQueue: {printQueue}] [Connection: {connection}]");
                    return PrinterRegistry.GetRegistrationByDriver(printQueue.DriverName);
                });
            }
            catch (Exception e)
            {
                Trace.Error(ExceptionMessage.Handled(e,
                    $"Unexpected exception getting info page and registration for TCP Printer creation. [Connection: {connection}] [PrintQueue: {printQueue}]"));
                return null;
            }

            // Construction errors are logged as warnings and yield null, like the registration
            // errors above, so one failing printer does not fault the refresh.
            try
            {
                return await maybeRegistration.MaybeCreateAsync(connection, printQueue, Trace).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Trace.Warning(ExceptionMessage.Handled(e,
                    $"Issue constructing TCP printer. [Queue: {printQueue}] [Connection: {connection}]"));
                return null;
            }
        }

        public RefreshTypes RefreshType { get; }

        /// <summary>
        /// Each call builds a new manager around this collection and its system information.
        /// </summary>
        public UsbSerialNumberManager GetSerialNumberManager()
        {
            return new UsbSerialNumberManager(this, RegistryManager, Trace);
        }

        /// <summary>
        /// Connector factories are disposed first, then every cached device. DeviceRemoved is not
        /// raised for devices cleared here.
        /// </summary>
        public void Dispose()
        {
            foreach (var connector in ConnectorFactoryCollection)
                if (connector is IDisposable disposable)
                    disposable.Dispose();
            lock (CachedPrinterLock)
            {
                foreach (var device in CachedDevices)
                    device.Value.Dispose();
                CachedDevices.Clear();
            }
        }

        /// <summary>
        /// Refreshes every port type at once, and so watches every cached device for removal. The
        /// USB device collection fetched here is not passed on.
        /// </summary>
        public async Task<IEnumerable<IDevice>> RefreshAllDevicesAsync()
        {
            Trace.Verbose("Refreshing all printer connections");
            var printQueues = RegistryManager.GetPrintQueueCollection();
            var usbDevices = RegistryManager.GetUsbDeviceCollection();
            var connections = Enumerable.Empty<DeviceConnector>();
            // Concat defers each factory's GetDeviceConnectors, and ToList below runs them once.
            // Without it, the lazy sequence could be enumerated again.
            foreach (var connectorFactory in ConnectorFactoryCollection) 
                connections = connections.Concat(connectorFactory.GetDeviceConnectors());
            connections = connections.ToList();
            List<ValidatedObject<IDevice>> toWatch;
            // The cache is snapshotted before resolving starts, so devices added during this
            // refresh are never candidates for removal in it.
            lock (CachedPrinterLock)
                toWatch = CachedDevices.ToList();
            
            return await RefreshPrintersAsync(connections, toWatch, printQueues).ConfigureAwait(false);
        }

        /// <summary>
        /// Only cached devices equal to this connection are watched, so a single refresh can drop
        /// at most that device.
        /// </summary>
        public async Task<IDevice> RefreshSingleDevice(IConnectToDevice connection)
        {
            var printQueues = RegistryManager.GetPrintQueueCollection();
            List<ValidatedObject<IDevice>> toWatch;
            lock (CachedPrinterLock)
                toWatch = CachedDevices.Where(p => p.Value.Connection.Equals(connection)).ToList();
            var refreshedPrinters = await RefreshPrintersAsync(new[] {new DeviceConnector(null, connection)}, toWatch,
                printQueues).ConfigureAwait(false);
            // OfType filters to ITorlafenPrinter, so a refreshed device that is not a printer
            // comes back as null.
            return refreshedPrinters.OfType<ITorlafenPrinter>().FirstOrDefault();
        }

        /// <summary>
        /// Wraps the IP in a TCP connection and refreshes it like any other single connection.
        /// </summary>
        public async Task<IDevice> RefreshTcpDevice(IPAddress ipAddress)
        {
            Trace.Info($"Getting TCP Printer from IP Address. [IP: {ipAddress}]");
            var connection = new TcpCalviTiaPI(new SimpleIpConnectionInfo(ipAddress, Trace), Trace);
            return await RefreshSingleDevice(connection).ConfigureAwait(false);
        }

        /// <summary>
        /// Same as the IP overload, but the connection info resolves the host name through DNS.
        /// </summary>
        public async Task<IDevice> RefreshTcpDevice(string hostName)
        {
            Trace.Info($"Getting TCP Printer from host name. [HostName: {hostName}]");
            var connection = new TcpCalviTiaPI(new CachedDnsConnectionInfo(new DnsHostname(hostName), Trace), Trace);
            return await RefreshSingleDevice(connection).ConfigureAwait(false);
        }

        /// <summary>
        /// Limited to the TCP_IP factory and to cached TCP_IP devices.
        /// </summary>
        public Task<IEnumerable<IDevice>> RefreshTcpIpDevicesAsync()
        {
            return RefreshDevicesAsync(PortTypes.TCP_IP);
        }

        public Task<IEnumerable<IDevice>> RefreshUsbDevicesAsync()
        {
            return RefreshDevicesAsync(PortTypes.USB);
        }

        /// <summary>
        /// Chooses a creation path by connection type and adds any device it gets to the cache. A
        /// null result is returned without caching.
        /// </summary>
        private async Task<IDevice> CreateNewDevice(DeviceConnector connector, MyPrintQueueCollection printQueues)
        {
            var connection = connector.Connection;
            var printQueue = connector.PrintQueue;
            Trace.Verbose(
                $"Creating new device. [Start: {DateTime.Now}] [Queue: {printQueue}] [Connection: {connection}]");
            // An unsupported connection type throws here. ResolvePrinter catches this, logs it and
            // yields null.
            var newDevice = await (connection switch
            {
                UsbCalviTiapi usb => CreateUsbDevice(usb, printQueue, printQueues),
                TcpCalviTiaPI tcp => CreateTcpDevice(tcp, printQueue, printQueues),
                PtNetApi ptNet => CreatePtNetPrinter(ptNet, printQueue),
                ComPortApi com => CreateSerialPortDevice(com),
                _ => throw new ConnectionErrorException("Could not resolve this printer.")
            }).ConfigureAwait(false);

            if (newDevice == null)
            {
                Trace.Verbose("Connection did not result in a valid printer. Returning null from refresh.");
                return null;
            }
            AddDevice(newDevice);
            Trace.Info($"Creating new device [End: {DateTime.Now}] [Device: {newDevice}]");
            return newDevice;
        }

        /// <summary>
        /// PtNet devices are created only from a print queue's driver; without a queue the result
        /// is null.
        /// </summary>
        private Task<IDevice> CreatePtNetPrinter(PtNetApi ptNet, PrintQueueInstance printQueue)
        {
            if (printQueue == null) return Task.FromResult((IDevice) null);
            Trace.Verbose(
                $"Print queue given to create ptnet printer. Creating registration from driver name. [PrintQueue: {printQueue}]");
            var registration = PrinterRegistry.GetRegistrationByDriver(printQueue.DriverName);
            return registration.MaybeCreateAsync(ptNet, printQueue, Trace);
        }

        /// <summary>
        /// Only COM ports backed by a USB device are supported, found by that device's VID/PID and
        /// created with no print queue.
        /// </summary>
        private Task<IDevice> CreateSerialPortDevice(ComPortApi com)
        {
            if (com.Instance is UsbComPort usb)
            {
                var registration = PrinterRegistry.GetRegistrationByVidPid(usb.UsbDevice.Identifier);
                return registration.MaybeCreateAsync(com, null, Trace);
            }
            else
            {
                return Task.FromResult((IDevice) null);
            }
        }

        /// <summary>
        /// The driver registration is preferred when a queue is given, with VID/PID as the
        /// fallback. If printQueue is null, the code reaches the queue lookup below only after
        /// passing the DeviceInstance null check, so that lookup never receives a null instance.
        /// </summary>
        private Task<IDevice> CreateUsbDevice(UsbCalviTiapi usb, PrintQueueInstance printQueue,
            MyPrintQueueCollection printQueues)
        {
            var registration = Optional.Option.None<IDeviceFactory>();
            //If we have a print queue
            if (printQueue != null)
            {
                Trace.Verbose(
                    $"Print queue given to create USB device printer. Creating registration from driver name. [PrintQueue: {printQueue}] [Connection: {usb}]");
                registration = PrinterRegistry.GetRegistrationByDriver(printQueue.DriverName);
            }

            // Also runs when a queue was given but its driver has no registration, so such devices
            // still resolve by VID/PID.
            if (!registration.HasValue)
            {
                if (usb.DeviceInstance == null) return Task.FromResult((IDevice) null);
                Trace.Verbose(
                    $"Print queue not given to create USB device printer. Using device instance Vid Pid to create registration. [Connection: {usb}]");
                registration = PrinterRegistry.GetRegistrationByVidPid(usb.DeviceInstance.Identifier);
            }

            if (printQueue == null)
            {
                Trace.Verbose(
                    $"Print queue not given to USB device creation. Matching device instance to print queues. [Connection: {usb}]");
                printQueue = printQueues.GetMatchingPrintQueueInstance(usb.DeviceInstance);
            }

            if (printQueue != null)
            {
                Trace.Verbose($"Print Queue found. Assigning print queue in USB device creation. [PrintQueue: {printQueue}] [Connection: {usb}]");
            }
            return registration.MaybeCreateAsync(usb, printQueue, Trace);
        }

        /// <summary>
        /// Finds a queue for a connection already cached. TCP uses the cached info page's host
        /// name, which may be null, together with the IP; other types give null.
        /// </summary>
        private PrintQueueInstance MatchPrintQueue(IConnectToDevice connection, MyPrintQueueCollection printQueues)
        {
            switch (connection)
            {
                case TcpCalviTiaPI tcpConnection:
                    var page = tcpConnection.CachedInfoPage?.Value;
                    var hostName = page?.HostName;
                    return printQueues.MatchDeviceNameOrIp(hostName, tcpConnection.ConnectionInfo.IpAddress);
                case UsbCalviTiapi usbConnection:
                    return usbConnection.DeviceInstance == null
                        ? null
                        : printQueues.GetMatchingPrintQueueInstance(usbConnection.DeviceInstance);
                case PtNetApi ptNet:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Watches only cached devices of this port type. When no factory matches, it returns an
        /// empty result and removes nothing.
        /// </summary>
        private async Task<IEnumerable<IDevice>> RefreshDevicesAsync(PortTypes portType)
        {
            Trace.Verbose($"Refreshing smaller set of printers. [Type: {portType}]");
            List<ValidatedObject<IDevice>> toWatch;
            lock (CachedPrinterLock)
                toWatch = GetManagedByPortType(portType).ToList();
            var printQueues = RegistryManager.GetPrintQueueCollection();
            var connections = ConnectorFactoryCollection.Where(factory => factory.PortType == portType)
                .FirstOrDefault()?.GetDeviceConnectors();
            if (connections == null) return Enumerable.Empty<ITorlafenPrinter>();
            return await RefreshPrintersAsync(connections, toWatch, printQueues).ConfigureAwait(false);
        }

        /// <summary>
        /// The existing-entry lookup happens under the lock, but the update or creation runs after
        /// the lock is released.
        /// </summary>
        private Task<IDevice> RefreshPrinter(DeviceConnector connector, MyPrintQueueCollection printQueues)
        {
            ValidatedObject<IDevice> extantConnection;

            lock (CachedPrinterLock)
                extantConnection = GetManagedConnection(connector.Connection);

            if (extantConnection != null)
                return UpdateExistingDevice(extantConnection, connector, printQueues);

            return CreateNewDevice(connector, printQueues);
        }

        /// <summary>
        /// Starts every resolution before awaiting any, so devices are probed concurrently. It then
        /// removes watched entries that this refresh left with a TimeStamp before its start.
        /// </summary>
        private async Task<IEnumerable<IDevice>> RefreshPrintersAsync(IEnumerable<DeviceConnector> printQueueConnections,
            IEnumerable<ValidatedObject<IDevice>> printersToWatch, MyPrintQueueCollection printQueues)
        {
            // Taken before any resolution starts, so the removal below compares against the moment
            // this refresh began.
            var refreshStartTime = DateTime.Now;
            var resolving = new List<Task<IDevice>>();
            foreach (var connector in printQueueConnections) resolving.Add(ResolvePrinter(connector, printQueues));

            var refreshedPrinters = await Task.WhenAll(resolving).ConfigureAwait(false);
            lock (CachedPrinterLock)
            {
                // Example: a watched device with TimeStamp 10:00:00 and a refresh that starts at
                // 10:05:00. If the device came back offline with no queue, UpdateExistingDevice
                // did not touch it, and it is removed here.
                var toRemove = printersToWatch.Where(c => c.TimeStamp < refreshStartTime).ToArray();
                foreach (var remove in toRemove)
                    if (CachedDevices.Contains(remove))
                    {
                        Trace.Info("Removing cached printer." +
                                   $" [Connection: {remove.Value.Connection}]" +
                                   $" [LastTouched: {remove.TimeStamp}]" +
                                   $" [RefreshTime: {refreshStartTime}]");
                        // The Contains check guards against an entry that an overlapping refresh
                        // has already removed.
                        RemoveDevice(remove);
                    }
            }
            // Entries that were not resolved, failed or were skipped come back as null from
            // ResolvePrinter and are passed through NotNull before the list is returned.
            return refreshedPrinters.NotNull().ToList();
        }

        /// <summary>
        /// Finding and adding the resolution happen in a single lock block, so two callers with
        /// equal connections cannot both create one. Every awaiter of a faulted task logs and
        /// returns null on its own.
        /// </summary>
        private async Task<IDevice> ResolvePrinter(DeviceConnector connector, MyPrintQueueCollection printQueues)
        {
            var connection = connector.Connection;
            var printQueue = connector.PrintQueue;
            var created = false;
            DeviceResolution resolution;
            lock (ResolvingConnections)
            {
                var existingResolution =
                    ResolvingConnections.FirstOrDefault(r =>
                        Equals(r.Connection, connection));
                if (existingResolution != null)
                {
                    Trace.Verbose(
                        $"Refreshing printer with extant task. Use existing. [Queue: {printQueue}] [Connection: {connection}]");
                    resolution = existingResolution;
                }
                else
                {
                    created = true;
                    Trace.Verbose(
                        $"Refreshing printer without extant task. Adding to resolutions. [Connection: {connection}]");
                    // Task.Run starts the refresh off the caller's context and makes the task
                    // visible to other callers before it completes.
                    var resolutionTask =
                        Task.Run(async () => await RefreshPrinter(connector, printQueues).ConfigureAwait(false));
                    resolution =
                        new DeviceResolution(resolutionTask, connection);
                    ResolvingConnections.Add(resolution);
                }
            }

            try
            {
                return await resolution.ResolutionTask.ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Trace.Warning(ExceptionMessage.Handled(e, "Failed to create printer due to unexpected exception."));
                return null;
            }
            finally
            {
                // Only the caller that created the resolution removes it, so joiners do not remove
                // an entry another caller still owns.
                if (created)
                    lock (ResolvingConnections)
                    {
                        Trace.Verbose(
                            $"Printer resolution completed. Removing from resolution collection. [Connection : {connection}]");
                        ResolvingConnections.Remove(resolution);
                    }
            }
        }

        /// <summary>
        /// Refreshes a cached device's status and keeps its printer's queue in step. It returns the
        /// device, or null when the device is offline with no queue.
        /// </summary>
        private async Task<IDevice> UpdateExistingDevice(ValidatedObject<IDevice> existing, DeviceConnector connector,
            MyPrintQueueCollection printQueues)
        {
            var connection = connector.Connection;
            var printQueue = connector.PrintQueue;
            var existingDevice = existing.Value;
            Trace.Verbose(
                $"Found an existing to printer to refresh from. Updating Status [Connection: {connection}] [Existing: {existingDevice.Connection}]");
            // Status is updated first, so the IsOnline check below sees the device's current
            // state.
            await existingDevice.UpdateStatusAsync().ConfigureAwait(false);
            if (existingDevice is ITorlafenPrinter existingPrinter)
            {
                if (printQueue == null)
                    printQueue = MatchPrintQueue(existingPrinter.Connection, printQueues);

                // If no queue matches now, null differs from a previously assigned queue, so
                // UpdateInstance is called with null and the printer loses its queue.
                if (printQueue != existingPrinter.PrintQueue.Instance)
                {
                    Trace.Info(
                        $"New print queue found for existing printer. Updating to match. [New: {printQueue}] [Old: {existingPrinter.PrintQueue.GetQueueName()}]");
                    existingPrinter.PrintQueue.UpdateInstance(printQueue);
                }
            }

            // Serial-port devices are kept even when offline and without a queue. Returning null
            // here skips TouchObject and leaves the entry eligible for removal in
            // RefreshPrintersAsync.
            if (!existingDevice.IsOnline && printQueue == null && connection?.PortType != PortTypes.SerialPort)
            {
                Trace.Info(
                    $"Matching printer was not online and had no print queue. Queueing for removal. [ExistingConnection: {existingDevice.Connection}]");
                return null;
            }

            // Reached for each device kept by this refresh, before it is returned to
            // RefreshPrintersAsync and its removal step runs.
            existing.TouchObject();

            return existingDevice;
        }
    }
}
