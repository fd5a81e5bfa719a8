/*
 * Builds an LX910 printer object by wiring one device interface, one status contract and one trace
 * into each feature module, then exposes every module through an interface-typed property. All
 * modules are created once in the constructor and never replaced, so they share the same device
 * interface, contract and trace. Some modules take others as arguments: the error module feeds the
 * flash page, the flash page feeds device info, and the settings object reads the device interface
 * back from this printer. That makes the order of assignments in the constructor significant.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.OEM;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX910Definitions;

namespace Torlafen.Print
{
    /// <summary>
    ///     Access the printer properties through this class.  Not every printer has every register, using 
    ///     this class as a catch-all with nulls can be useful as a common interface for communicating with 
    ///     every printer.
    /// </summary>
    /// <seealso cref="Torlafen.Print.Printers.PrinterBase" />
    /// <seealso cref="ILX910Printer" />
    public class LX910 : PrinterBase, ILX910Printer
    {
        /// <summary>
        /// Hands the device interface, queue monitor and wrapped LX910 id to the base class, then
        /// builds the modules so that each dependency is assigned before any module that reads it.
        /// </summary>
        public LX910(StatusContractLX910 contract, IManagedInterface<LX910Status, LX910ByteCommand> deviceInterface,
            PrintQueueMonitor printQueue, ITrace trace) : base(deviceInterface, printQueue, TorlafenDevices.LX910.WrapId(), trace)
        {
            // Must be assigned before LX910Settings is created below, because that constructor
            // reads DeviceInterface back from this object; moving this assignment later would give
            // the settings a null interface.
            DeviceInterface = deviceInterface;
            Trace = trace;
            // Built before the flash page, which takes this instance as an argument.
            DeviceErrors = new DeviceErrors<LX910Status, ErrorFlagsLX910, LX910ByteCommand>(
                DeviceInterface, contract, Trace);
            // Depends on DeviceErrors above and is itself passed to DeviceInfo further down, so
            // these three constructions must keep their relative order.
            FlashPage = new ArbitraryFlashPage<LX910Status, LX910ByteCommand>(
                DeviceInterface, DeviceErrors, contract, 2, Trace);
            // One settings object backs CartridgeInfo, LowInkSettings and MiscProperties, so all
            // three share the same instance and its stored low-ink values.
            var printerSettings = new LX910Settings(this, Trace);
            CartridgeInfo = printerSettings;
            LowInkSettings = printerSettings;
            MiscProperties = printerSettings;
            Alignment = new Alignment<LX910Status, LX910ByteCommand>(DeviceInterface, contract, Trace);
            CoreFirmware = new CoreChip<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
            // Takes FlashPage as well as the device interface, so it has to stay after the flash
            // page is built.
            DeviceInfo = new DeviceInfo<LX910Status, LX910ByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            EdgeScan = new EdgeScan<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<LX910Status, LX910ByteCommand>(
                DeviceInterface, contract, Trace);
            FeedRateAdjustments = new FeedRateCalibration<LX910Status, LX910ByteCommand>(
                contract, DeviceInterface, Trace);
            FeedBehavior = new FeedBehaviorSettings<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
            InterfaceFirmware = new InterfaceChip<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
            LabelSensor = new LabelSensor<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
            LoopSensor = new LoopSensor<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
            PrintHead = new PrintHead<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
            Production = new ProductionTests<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
            StockFeed = new StockFeed<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<LX910Status, LX910ByteCommand>(contract, DeviceInterface, Trace);
        }

        #region Dependencies

        public IManagedInterface<LX910Status, LX910ByteCommand> DeviceInterface { get; }
        public ITrace Trace { get; }

        #endregion

        #region Modules

        /// <summary>
        /// Each module property is get-only and set once in the constructor, so callers always see
        /// the same module instance for the life of the printer.
        /// </summary>
        public IAlignment Alignment { get; }
        public IInkCartridge CartridgeInfo { get; }
        public ICoreChip CoreFirmware { get; }
        public IDeviceErrors DeviceErrors { get; }
        public IDeviceInfo DeviceInfo { get; }
        public IEdgeScan EdgeScan { get; }
        public IFactoryDefaults FactoryDefaults { get; }
        public IFeedBehaviorSettings FeedBehavior { get; }
        public IFeedRateCalibration FeedRateAdjustments { get; }
        public IArbitraryFlashPage FlashPage { get; }
        public IInterfaceChip InterfaceFirmware { get; }
        public ILabelSensor LabelSensor { get; }
        public ILoopSensor LoopSensor { get; }
        public IInkLowValues LowInkSettings { get; }
        public IPrinterProperties MiscProperties { get; }
        public IPrintHead PrintHead { get; }
        public IProductionTests Production { get; }
        public IStockFeed StockFeed { get; }
        public IUsbSerialNumber UsbSerialNumber { get; }
        #endregion
    }
}
