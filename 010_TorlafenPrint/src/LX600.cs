/*
 * Assembles an LX600 printer object from one feature module per capability, all sharing one device
 * interface, status contract and trace. Unlike the LX500 class, the contract is not kept as a
 * property, edge scan is a separate module rather than part of the settings, and there is no RFID
 * check. The settings object holds a reference to this printer and reads its DeviceInterface only
 * when a value is requested, so it can be created before the other modules. DeviceErrors is built
 * before FlashPage, and FlashPage before DeviceInfo, because each is passed to the next. The same
 * settings instance backs the cartridge, low ink and misc property interfaces.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.OEM;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX600Definitions;
using Torlafen.Print.PrinterDefinitions.LX600;
using Torlafen.Common.Logging;

namespace Torlafen.Print
{
    public class LX600 : PrinterBase, ILX600Printer
    {
        public LX600(StatusContractLX600 contract
            , IManagedInterface<LX600Status, LX600ByteCommand> deviceInterface
            , PrintQueueMonitor printQueue
            , ITrace trace)
            : base(deviceInterface, printQueue, TorlafenDevices.LX600.WrapId(), trace)
        {
            // Set first so that every module built below receives a non-null interface through the
            // property.
            DeviceInterface = deviceInterface;
            Trace = trace;
            // LX600Settings only stores this reference in its constructor, so it is safe to create
            // here even though most properties are still unset.
            var settings = new LX600Settings(this);

            // Built ahead of FlashPage, which takes DeviceErrors as an argument; FlashPage in turn
            // feeds DeviceInfo.
            DeviceErrors = new DeviceErrors<LX600Status, ErrorFlagsLX600, LX600ByteCommand>(DeviceInterface, contract, Trace);
            FlashPage = new ArbitraryFlashPage<LX600Status, LX600ByteCommand>(DeviceInterface, DeviceErrors, contract, 2, Trace);

            // Three interfaces point to one object, so low ink thresholds set through
            // LowInkSettings belong to the same instance as CartridgeInfo.
            CartridgeInfo = settings;
            LowInkSettings = settings;
            MiscProperties = settings;

            Alignment = new Alignment<LX600Status, LX600ByteCommand>(DeviceInterface, contract, Trace);
            CoreFirmware = new Modules.CoreChip<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            CutCounter = new CutCounter<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            DeviceInfo = new DeviceInfo<LX600Status, LX600ByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            // Edge scan is its own module here, built from the contract, not taken from the
            // settings object.
            EdgeScan = new EdgeScan<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            FeedRateAdjustments = new FeedRateCalibration<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<LX600Status, LX600ByteCommand>(DeviceInterface, contract, Trace);
            InterfaceFirmware = new Modules.InterfaceChip<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            LabelSensor = new LabelSensor<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            LoopUnwinder = new Modules.LoopUnwinder<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            PrintHead = new PrintHead<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            Production = new ProductionTests<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            StockFeed = new StockFeed<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<LX600Status, LX600ByteCommand>(contract, DeviceInterface, Trace);
        }

        /// <summary>
        /// Exposed publicly so LX600Settings can reach the device through its stored printer
        /// reference.
        /// </summary>
        public IManagedInterface<LX600Status, LX600ByteCommand> DeviceInterface { get; }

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

        public IPrintHead PrintHead { get; }

        public IProductionTests Production { get; }

        public IStockFeed StockFeed { get; }

        public IUsbSerialNumber UsbSerialNumber { get; }
    }
}
