/*
 * Assembles an LX500 printer object by building one feature module per capability, all sharing one
 * device interface, status contract and trace. The constructor's order carries dependencies:
 * DeviceErrors feeds FlashPage, FlashPage feeds DeviceInfo, and the settings object reads this
 * printer's DeviceInterface as it is built. A single LX500Settings instance backs the cartridge,
 * edge scan, feed behavior and misc property interfaces. HasRfid is derived on each call from the
 * model number that DeviceInfo reports.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.OEM;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Common.Logging;

namespace Torlafen.Print
{
    public class LX500Printer : PrinterBase, ILX500Printer
    {
        public LX500Printer(StatusContractLX500 contract
            , IManagedInterface<LX500Status, LX500ByteCommand> deviceInterface
            , PrintQueueMonitor printQueue
            , ITrace trace)
            : base(deviceInterface, printQueue, TorlafenDevices.LX500.WrapId(), trace)
        {
            Contract = contract;
            // This is assigned before LX500Settings is built further down, because that
            // constructor reads printer.DeviceInterface; moved later, it would receive null.
            DeviceInterface = deviceInterface;
            Trace = trace;

            Command = new CommandContractLX500(trace);
            // DeviceErrors must exist before FlashPage, which takes it as an argument, and
            // FlashPage must exist before DeviceInfo, which takes FlashPage.
            DeviceErrors = new DeviceErrors<LX500Status, ErrorFlagsLX500, LX500ByteCommand>(DeviceInterface, contract, Trace);
            FlashPage = new ArbitraryFlashPage<LX500Status, LX500ByteCommand>(DeviceInterface, DeviceErrors, contract, 2, Trace);

            // One instance serves four interfaces, so all four share the same cached edge scan and
            // feed behavior state.
            var settings = new LX500Settings(this, Trace);
            CartridgeInfo = settings;
            EdgeScan = settings;
            FeedBehavior = settings;
            MiscProperties = settings;

            Alignment = new Alignment<LX500Status, LX500ByteCommand>(DeviceInterface, contract, Trace);
            CoreFirmware = new Modules.CoreChip<LX500Status, LX500ByteCommand>(contract, DeviceInterface, Trace);
            DeviceInfo = new DeviceInfo<LX500Status, LX500ByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<LX500Status, LX500ByteCommand>(DeviceInterface, contract, Trace);
            LabelSensor = new LabelSensor<LX500Status, LX500ByteCommand>(contract, DeviceInterface, Trace);
            PrintHead = new PrintHead<LX500Status, LX500ByteCommand>(contract, DeviceInterface, Trace);
            StockFeed = new StockFeed<LX500Status, LX500ByteCommand>(contract, DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<LX500Status, LX500ByteCommand>(contract, DeviceInterface, Trace);
            VirtualButtons = new VirtualButtons<LX500Status, LX500ByteCommand>(contract, DeviceInterface, Trace);
        }

        public StatusContractLX500 Contract { get; }

        public IManagedInterface<LX500Status, LX500ByteCommand> DeviceInterface { get; }

        public ITrace Trace { get; }

        internal CommandContractLX500 Command { get; }

        /// <summary>
        /// Tests the high bit of the model number on every call, so it follows DeviceInfo's current
        /// value. For example, 0x85 &amp; 0x80 = 0x80 gives true, and 0x05 &amp; 0x80 = 0 gives
        /// false.
        /// </summary>
        public bool HasRfid => (DeviceInfo.ModelNumber & 0x80) > 0;

        public IAlignment Alignment { get; }

        public IInkCartridge CartridgeInfo { get; }

        public ICoreChip CoreFirmware { get; }

        public IDeviceErrors DeviceErrors { get; }

        public IDeviceInfo DeviceInfo { get; }

        public IEdgeScan EdgeScan { get; }

        public IFactoryDefaults FactoryDefaults { get; }

        public IFeedBehaviorSettings FeedBehavior { get; }

        public IArbitraryFlashPage FlashPage { get; }

        public ILabelSensor LabelSensor { get; }

        public IPrinterProperties MiscProperties { get; }

        public IPrintHead PrintHead { get; }

        public IStockFeed StockFeed { get; }

        public IUsbSerialNumber UsbSerialNumber { get; }

        public IVirtualButtons VirtualButtons { get; }
    }
}
