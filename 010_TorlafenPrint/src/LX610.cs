/*
 * Assembles an LX610 printer object from one feature module per capability, all sharing one device
 * interface, status contract and trace. The constructor's order carries dependencies:
 * DeviceInterface is set before anything reads it, DeviceErrors is passed into FlashPage, and
 * FlashPage is passed into DeviceInfo. One LX610Settings instance is built from the interface and
 * trace, exposed as cartridge info, low ink settings and misc properties, and also exposed
 * directly as Settings. Besides the modules shared with the LX600 class, this printer also has a
 * paper chip reader and an XY cutter. Every module is created once here, and the get-only
 * properties keep those same instances.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.OEM;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX610Definitions;
using Torlafen.Print.PrinterDefinitions.LX610;
using Torlafen.Common.Logging;

namespace Torlafen.Print
{
    public class LX610 : PrinterBase, ILX610Printer
    {
        public LX610(StatusContractLX610 contract
            , IManagedInterface<LX610Status, LX610ByteCommand> deviceInterface
            , PrintQueueMonitor printQueue
            , ITrace trace)
            : base(deviceInterface, printQueue, TorlafenDevices.LX610.WrapId(), trace)
        {
            // Must be set before the modules below are built, since each one reads this property.
            DeviceInterface = deviceInterface;
            Trace = trace;

            // Built before FlashPage, which depends on it; FlashPage must then exist before
            // DeviceInfo.
            DeviceErrors = new DeviceErrors<LX610Status, ErrorFlagsLX610, LX610ByteCommand>(DeviceInterface, contract, Trace);
            FlashPage = new ArbitraryFlashPage<LX610Status, LX610ByteCommand>(DeviceInterface, DeviceErrors, contract, 2, Trace);

            // Receives the interface directly rather than a printer reference, so DeviceInterface
            // must already be assigned at this point.
            Settings = new LX610Settings(DeviceInterface, Trace);
            CartridgeInfo = Settings;
            LowInkSettings = Settings;
            MiscProperties = Settings;

            Alignment = new Alignment<LX610Status, LX610ByteCommand>(DeviceInterface, contract, Trace);
            CoreFirmware = new Modules.CoreChip<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            CutCounter = new CutCounter<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            // Takes FlashPage as an argument, so it must come after the FlashPage assignment
            // above.
            DeviceInfo = new DeviceInfo<LX610Status, LX610ByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            EdgeScan = new EdgeScan<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            FeedRateAdjustments = new FeedRateCalibration<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<LX610Status, LX610ByteCommand>(DeviceInterface, contract, Trace);
            InterfaceFirmware = new Modules.InterfaceChip<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            LabelSensor = new LabelSensor<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            LoopUnwinder = new Modules.LoopUnwinder<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            PaperChip = new PaperChipReader<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            PrintHead = new PrintHead<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            Production = new ProductionTests<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            StockFeed = new StockFeed<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
            XyCutter = new XyCutter<LX610Status, LX610ByteCommand>(contract, DeviceInterface, Trace);
        }

        public IManagedInterface<LX610Status, LX610ByteCommand> DeviceInterface { get; }

        public ITrace Trace { get; }

        public IAlignment Alignment { get; }

        public IInkCartridge CartridgeInfo { get; }

        public ICoreChip CoreFirmware { get; }

        public ICutCounter CutCounter { get; }

        public IDeviceErrors DeviceErrors { get; }

        public IDeviceInfo DeviceInfo { get; }

        public IEdgeScan EdgeScan { get; }

        public IFactoryDefaults FactoryDefaults { get; }

        public IFeedRateCalibration FeedRateAdjustments { get; }

        public IArbitraryFlashPage FlashPage { get; }

        public IInterfaceChip InterfaceFirmware { get; }

        public ILabelSensor LabelSensor { get; }

        public ILoopUnwinder LoopUnwinder { get; }

        public IInkLowValues LowInkSettings { get; }

        public IPrinterProperties MiscProperties { get; }

        public IPaperChipReader PaperChip { get; }

        public IPrintHead PrintHead { get; }

        public IProductionTests Production { get; }

        /// <summary>
        /// Publishes the concrete settings type alongside the three interface views of the same
        /// object, giving callers members beyond those interfaces.
        /// </summary>
        public LX610Settings Settings { get; }

        public IStockFeed StockFeed { get; }

        public IUsbSerialNumber UsbSerialNumber { get; }

        public IXyCutter XyCutter { get; }
    }
}
