/*
 * Wraps a device collection and exposes only the devices that are printers. Queries filter the
 * source's results to ITorlafenPrinter, and the source's add and remove events are passed on only
 * for printers. The nested Builder gathers options and registrations. Its BuildDevices creates the
 * device collection with one connector factory per enabled transport, all sharing one registry
 * manager and tracer, and Build wraps that collection in a PrinterCollection.
 */
#nullable enable
using Torlafen.Common.Logging;
using Torlafen.Print.Connections.TcpPrinter;
using Torlafen.Print.Enumeration;
using Torlafen.Print.Primitives;
using Torlafen.Print.Printers;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.Registration.PredicatedObject;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Torlafen.Print
{
    public class PrinterCollection : IPrinterCollection
    {
        public event EventHandler<ITorlafenPrinter>? CalviTiadded;
        public event EventHandler<ITorlafenPrinter>? PrinterRemoved;

        public PrinterCollection(IDeviceCollection source, ITrace trace)
        {
            Source = source;
            Trace = trace;

            // These handlers are attached once, here, and they are the only route by which the
            // source's events reach CalviTiadded and PrinterRemoved.
            Source.DeviceAdded += Source_DeviceAdded;
            Source.DeviceRemoved += Source_DeviceRemoved;
        }

        public IDeviceCollection Source { get; }

        public ITrace Trace { get; }

        public IEnumerable<ITorlafenPrinter> GetCollection()
        {
            // ToList takes a snapshot, so later changes to the source don't alter the returned
            // sequence.
            return Source.GetDeviceCollection().OfType<ITorlafenPrinter>().ToList();
        }

        public UsbSerialNumberManager GetSerialNumberManager()
        {
            return Source.GetSerialNumberManager();
        }

        public async Task<IEnumerable<ITorlafenPrinter>> RefreshAllPrintersAsync()
        {
            var devices = await Source.RefreshAllDevicesAsync().ConfigureAwait(false);
            // Unlike GetCollection, this filter is lazy and runs again each time the result is
            // enumerated.
            return devices.OfType<ITorlafenPrinter>();
        }

        public async Task<IEnumerable<ITorlafenPrinter>> RefreshTcpIpPrintersAsync()
        {
            var devices = await Source.RefreshTcpIpDevicesAsync().ConfigureAwait(false);
            return devices.OfType<ITorlafenPrinter>();
        }

        public async Task<ITorlafenPrinter?> RefreshTcpPrinter(IPAddress ipAddress)
        {
            Trace.Info($"Getting TCP Printer from IP Address. [IP: {ipAddress}]");

            var info = new SimpleIpConnectionInfo(ipAddress, Trace);
            var connection = new TcpCalviTiaPI(info, Trace);

            var device = await Source.RefreshSingleDevice(connection).ConfigureAwait(false);

            // Returns null when the source yields no device or one that isn't a printer, since the
            // as cast gives null in both cases.
            return device as ITorlafenPrinter;
        }

        public async Task<ITorlafenPrinter?> RefreshTcpPrinter(string hostName)
        {
            Trace.Info("Getting TCP Printer from host name. [HostName: " + hostName + "]");

            var name = new DnsHostname(hostName);
            // The host name is wrapped in a cached DNS connection info rather than resolved here.
            var info = new CachedDnsConnectionInfo(name, Trace);
            var connection = new TcpCalviTiaPI(info, Trace);

            var device = await Source.RefreshSingleDevice(connection).ConfigureAwait(false);

            return device as ITorlafenPrinter;
        }

        public async Task<IEnumerable<ITorlafenPrinter>> RefreshUsbPrintersAsync()
        {
            var devices = await Source.RefreshUsbDevicesAsync().ConfigureAwait(false);
            return devices.OfType<ITorlafenPrinter>();
        }

        private void Source_DeviceAdded(object? sender, IDevice e)
        {
            // Non-printer devices are dropped, so subscribers never see them.
            if (e is ITorlafenPrinter printer)
            {
                CalviTiadded?.Invoke(this, printer);
            }
        }

        private void Source_DeviceRemoved(object? sender, IDevice e)
        {
            if (e is ITorlafenPrinter printer)
            {
                PrinterRemoved?.Invoke(this, printer);
            }
        }

        public class Builder
        {
            /// <summary>
            /// Set only by FromRegistrations or FromRegistry; RegisterDevices adds to it.
            /// </summary>
            private ConstructorRegistry Constructors { get; set; }
            /// <summary>
            /// Defaults to Installed and is passed to the device collection and to the USB and
            /// TCP/IP factories, but not to the PtNet or serial ones.
            /// </summary>
            private RefreshTypes Type { get; set; } = RefreshTypes.Installed;

            private bool EnableNetworking { get; set; }
            private bool SerialPortsEnabled { get; set; }
            private TraceSource? TraceSource { get; set; }

            public static Builder FromRegistrations(params IAttributedObject<IDeviceFactory>[] registrations)
            {
                var constructors = new ConstructorRegistry(registrations);
                return new Builder()
                {
                    Constructors = constructors
                };
            }

            public static Builder FromRegistry(ConstructorRegistry registry)
            {
                return new Builder()
                {
                    Constructors = registry
                };
            }

            public PrinterCollection Build()
            {
                // Build and BuildDevices each make their own Tracer, and both are tied to the same
                // TraceSource if one was given.
                var tracer = new Tracer();

                if (TraceSource != null)
                {
                    tracer.AssociateSource(TraceSource);
                }

                // Each Build call creates a fresh device collection and fresh factories.
                var source = BuildDevices();

                return new PrinterCollection(source, tracer);
            }

            public DeviceCollection BuildDevices()
            {
                var tracer = new Tracer();

                if (TraceSource != null)
                {
                    tracer.AssociateSource(TraceSource);
                }

                // One registry manager is shared by the collection and by every connector factory.
                var registryManager = new RegistryManager(tracer);

                var deviceCollection = new DeviceCollection(registryManager, Constructors, Type, tracer);

                // USB Is Always Enabled
                deviceCollection.ConnectorFactoryCollection.Add(new UsbDeviceConnectorFactory(Constructors, Type, registryManager, tracer));

                // Optionally Enable Networking
                if (EnableNetworking)
                {
                    // One flag adds two factories, TCP/IP and PtNet.
                    deviceCollection.ConnectorFactoryCollection.Add(new TcpIpConnectorFactory(Constructors, Type, registryManager, tracer));
                    deviceCollection.ConnectorFactoryCollection.Add(new PtNetConnectorFactory(Constructors, registryManager, tracer));
                }

                if (SerialPortsEnabled)
                {
                    deviceCollection.ConnectorFactoryCollection.Add(new SerialPortConnectorFactory(Constructors, registryManager, tracer));
                }

                return deviceCollection;
            }

            /// <summary>
            /// The option setters only record flags, which are read when BuildDevices runs, so the
            /// order of these calls doesn't matter.
            /// </summary>
            public Builder EnableNetworkPrinters()
            {
                EnableNetworking = true;
                return this;
            }

            public Builder EnableSerialPorts()
            {
                SerialPortsEnabled = true;
                return this;
            }

            public Builder RegisterDevices(params IAttributedObject<IDeviceFactory>[] registrations)
            {
                // With FromRegistry this changes the caller's own registry object, since the
                // builder holds that same instance.
                Constructors.AddObjects(registrations);
                return this;
            }

            public Builder WithRefreshType(RefreshTypes type)
            {
                Type = type;
                return this;
            }

            public Builder WithTracing(TraceSource source)
            {
                TraceSource = source;
                return this;
            }
        }
    }
}
