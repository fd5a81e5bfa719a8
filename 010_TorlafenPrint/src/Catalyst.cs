/*
 * Gives one Catalyst printer object that hands out a set of feature modules, each sending Catalyst
 * byte commands and reading Catalyst status through one shared device interface. The constructor
 * passes the interface, print queue monitor, wrapped device id and trace to PrinterBase, then
 * builds every module from the same interface, status contract and trace. Some modules are built
 * on others: FlashPage uses DeviceErrors, and NetworkSettings and DeviceInfo read through
 * FlashPage. Settings takes the printer itself, so construction order matters.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.OEM;
using Torlafen.Print.PrinterDefinitions.Catalyst;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;


namespace Torlafen.Print
{
    public class Catalyst : PrinterBase, ICatalystPrinter
    {
        public IManagedInterface<CatalystStatus, CatalystByteCommand> DeviceInterface { get; }
        public Common.Logging.ITrace Trace { get; }

        public IAlignment Alignment { get; }
        public ICoreChip CoreFirmware { get; }
        public ICutCounter CutCounter { get; }
        public IDeviceErrors DeviceErrors { get; }
        public IDeviceInfo DeviceInfo { get; }
        public IFactoryDefaults FactoryDefaults { get; }
        public IArbitraryFlashPage FlashPage { get; }
        public IInterfaceChip InterfaceFirmware { get; }
        public ILabelSensor LabelSensor { get; }
        public ILoopUnwinder LoopUnwinder { get; }
        /// <summary>
        /// Returns the same Settings instance under a second name, so both members expose one
        /// object.
        /// </summary>
        public IPrinterProperties MiscProperties => Settings;
        public INetworkConnection NetworkSettings { get; }
        public IPaperChipReader PaperChip { get; }
        public IProductionTests Production { get; }
        public ICatalystSettings Settings { get; }
        public IStockFeed StockFeed { get; }
        public IUsbSerialNumber UsbSerialNumber { get; }
        public IXyCutter XyCutter { get; }

        /// <summary>
        /// Builds the modules in dependency order. A module must be created after any module or
        /// property it receives, or it gets null.
        /// </summary>
        public Catalyst(
            StatusContract_Catalyst contract,
            IManagedInterface<CatalystStatus, CatalystByteCommand> deviceInterface,
            PrintQueueMonitor printQueue,
            Common.Logging.ITrace trace
            ) : base(deviceInterface, printQueue, TorlafenDevices.Catalyst.WrapId(), trace)
        {
            DeviceInterface = deviceInterface;
            Trace = trace;

            // DeviceErrors comes first because FlashPage is given it on the next step.
            DeviceErrors = new DeviceErrors<CatalystStatus, ErrorFlags_Catalyst, CatalystByteCommand>(DeviceInterface, contract, Trace);

            // FlashPage must exist before NetworkSettings and DeviceInfo, which are both handed
            // this instance.
            FlashPage = new ArbitraryFlashPage<CatalystStatus, CatalystByteCommand>(DeviceInterface, DeviceErrors, contract, infoPageId: 2, Trace);

            NetworkSettings = new FlashPageNetworkSettings<CatalystStatus, CatalystByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            // CatalystSettings reads printer.DeviceInterface in its base call, so DeviceInterface
            // must already be assigned above. Moving this line before that assignment would pass
            // null.
            Settings = new CatalystSettings(this, Trace);

            // Each module from here on takes only the contract, interface and trace, so their
            // relative order can change freely.
            Alignment = new Alignment<CatalystStatus, CatalystByteCommand>(DeviceInterface, contract, Trace);

            CutCounter = new CutCounter<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);

            CoreFirmware = new CoreChip<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);

            DeviceInfo = new DeviceInfo<CatalystStatus, CatalystByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<CatalystStatus, CatalystByteCommand>(DeviceInterface, contract, Trace);
            InterfaceFirmware = new InterfaceChip<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);
            LoopUnwinder = new LoopUnwinder<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);
            LabelSensor = new LabelSensor<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);
            PaperChip = new PaperChipReader<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);
            StockFeed = new StockFeed<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);
            Production = new ProductionTests<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);
            XyCutter = new XyCutter<CatalystStatus, CatalystByteCommand>(contract, DeviceInterface, Trace);
        }

    }
}
