/*
 * Assembles a J4000 printer from feature modules that all share one device interface, one contract
 * and one trace. The constructor builds them in dependency order: the error module feeds the flash
 * page, and the flash page feeds the network settings and device info. One J4000Settings object
 * backs the misc properties, cartridge, loop sensor, low-ink and production interfaces, so they
 * all read and write the same state. Each module is created once and exposed through a get-only
 * property.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.OEM.J4000Definitions;
using Torlafen.Print.OEM.Syranex;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.LX910;

namespace Torlafen.Print.OEM
{
    public class J4000 : PrinterBase, IJ4000Printer
    {
        public J4000(J4000Contract contract, IManagedInterface<J4000Status, J4000ByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(deviceInterface, printQueue, SyranexDevices.J4000.WrapId(), trace)
        {
            // Stored as this class's own get-only property, with the J4000 status and command
            // types that every module below is built on.
            this.DeviceInterface = deviceInterface;
            this.Trace = trace;
            this.DeviceErrors = new DeviceErrors<J4000Status, ErrorFlagsLX910, J4000ByteCommand>(this.DeviceInterface, contract, this.Trace);

            // Must follow DeviceErrors, which it receives; the network settings and device info
            // below both read through this flash page, so it must come before them.
            this.FlashPage = new ArbitraryFlashPage<J4000Status, J4000ByteCommand>(this.DeviceInterface, this.DeviceErrors, contract, 2, this.Trace);
            this.NetworkSettings = new FlashPageNetworkSettings<J4000Status, J4000ByteCommand>(contract, this.FlashPage, this.DeviceInterface, this.Trace);
            // Receives this printer while it is still being built; properties assigned after this
            // line, such as Alignment and PrintHead, are still null at that moment.
            this.J4000Settings = new J4000Settings(this, this.Trace);
            this.MiscProperties = this.J4000Settings;

            this.Alignment = new Alignment<J4000Status, J4000ByteCommand>(this.DeviceInterface, contract, this.Trace);
            this.CoreFirmware = new CoreChip<J4000Status, J4000ByteCommand>(contract, this.DeviceInterface, this.Trace);
            this.DeviceInfo = new DeviceInfo<J4000Status, J4000ByteCommand>(contract, this.FlashPage, this.DeviceInterface, this.Trace);
            this.EdgeScan = new EdgeScan<J4000Status, J4000ByteCommand>(contract, this.DeviceInterface, this.Trace);
            this.FactoryDefaults = new FactoryDefaultsModule<J4000Status, J4000ByteCommand>(this.DeviceInterface, contract, this.Trace);
            this.FeedBehavior = new FeedBehaviorSettings<J4000Status, J4000ByteCommand>(contract, this.DeviceInterface, this.Trace);
            this.FeedRateAdjustments = new FeedRateCalibration<J4000Status, J4000ByteCommand>(contract, this.DeviceInterface, this.Trace);
            this.InterfaceFirmware = new InterfaceChip<J4000Status, J4000ByteCommand>(contract, this.DeviceInterface, this.Trace);
            this.LabelSensor = new LabelSensor<J4000Status, J4000ByteCommand>(contract, this.DeviceInterface, this.Trace);
            this.PrintHead = new PrintHead<J4000Status, J4000ByteCommand>(contract, this.DeviceInterface, this.Trace);
            this.StockFeed = new StockFeed<J4000Status, J4000ByteCommand>(contract, this.DeviceInterface, this.Trace);
            this.UsbSerialNumber = new UsbSerialNumber<J4000Status, J4000ByteCommand>(contract, this.DeviceInterface, this.Trace);
        }

        public ITrace Trace { get; }

        public IManagedInterface<J4000Status, J4000ByteCommand> DeviceInterface { get; }

        public IAlignment Alignment { get; }

        /// <summary>
        /// Returns the J4000Settings instance rather than a separate module, as do LoopSensor,
        /// LowInkSettings and Production.
        /// </summary>
        public IInkCartridge CartridgeInfo => this.J4000Settings;

        public ICoreChip CoreFirmware { get; }

        public IDeviceErrors DeviceErrors { get; }

        public IDeviceInfo DeviceInfo { get; }

        public IEdgeScan EdgeScan { get; }

        public IFactoryDefaults FactoryDefaults { get; }

        public IFeedBehaviorSettings FeedBehavior { get; }

        public IFeedRateCalibration FeedRateAdjustments { get; }

        public IArbitraryFlashPage FlashPage { get; }

        public IInterfaceChip InterfaceFirmware { get; }

        public J4000Settings J4000Settings { get; }

        public ILabelSensor LabelSensor { get; }

        public ILoopSensor LoopSensor => this.J4000Settings;

        public IInkLowValues LowInkSettings => this.J4000Settings;

        public IPrinterProperties MiscProperties { get; }

        public INetworkConnection NetworkSettings { get; }

        public IPrintHead PrintHead { get; }

        public IProductionTests Production => this.J4000Settings;

        public IStockFeed StockFeed { get; }
        /// <summary>
        /// Like the other modules, created in the constructor from the same contract, device
        /// interface and trace.
        /// </summary>
        public IUsbSerialNumber UsbSerialNumber { get; }
    }
}
