/*
 * Builds an IP60 printer object by wiring one typed device interface, one hardware contract and
 * one trace into a set of module objects, each exposed through a get-only property of
 * IIP60Printer. Every module is handed the same DeviceInterface instance, so commands and status
 * reads from different modules go over one shared link. Construction order matters: the error
 * module is created before the flash page module that takes it, and the flash page module before
 * DeviceInfo, which takes it in turn. One IP60Settings object backs the cartridge, low-ink and
 * miscellaneous property views.
 */
namespace Torlafen.Print
{
    using Common.Logging;
    using Connection;
    using DeviceInterface;
    using Modules;
    using Modules.Errors;
    using OEM;
    using Printers;
    using Printers.IP60Definitions;
    using PrinterDefinitions.IP60;

    /// <summary>
    /// IP60 Printer
    /// </summary>
    public class IP60 : PrinterBase, IIP60Printer
    {
        /// <summary>
        /// Creates an instance of the printer
        /// </summary>
        /// <param name="deviceInterface">The device communications interface</param>
        /// <param name="printQueue">The print queue</param>
        /// <param name="contract">The hardware contract for IP60.</param>
        /// <param name="trace">The logging object to use.</param>
        public IP60(StatusContractIP60 contract, IManagedInterface<IP60Status, IP60ByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(deviceInterface, printQueue, TorlafenDevices.IP60.WrapId(), trace)
        {
            // The base class receives the same interface; keeping it here as the typed
            // IManagedInterface<IP60Status, IP60ByteCommand> lets the modules and IP60Settings use
            // IP60-specific status and commands. It must be assigned before any IP60Settings
            // member is used, because that class reads DeviceInterface through this printer on
            // every property access.
            this.DeviceInterface = deviceInterface;
            Trace = trace;

            // DeviceErrors must exist before FlashPage below, which takes it as an argument;
            // reordering these two lines would hand FlashPage a null reference.
            DeviceErrors = new DeviceErrors<IP60Status, ErrorFlags_IP60, IP60ByteCommand>(this.DeviceInterface, contract, Trace);
            FlashPage = new ArbitraryFlashPage<IP60Status, IP60ByteCommand>(this.DeviceInterface, DeviceErrors, contract, 2, Trace);

            // One IP60Settings instance backs three interfaces, so CartridgeInfo, LowInkSettings
            // and MiscProperties are the same object, and low-ink values set through one view are
            // seen through the others. Its constructor only stores this printer, so passing it
            // before construction ends touches no member yet.
            var settings = new IP60Settings(this);
            CartridgeInfo = settings;
            LowInkSettings = settings;
            MiscProperties = settings;

            // Alignment and FactoryDefaults take the interface before the contract, while the
            // other modules take the contract first; check the parameter order when adding or
            // editing a module.
            Alignment = new Alignment<IP60Status, IP60ByteCommand>(this.DeviceInterface, contract, Trace);
            ContinuousFeed = new ContinuousFeed<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            CoreFirmware = new CoreChip<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            // DeviceInfo takes FlashPage, so it must stay after the flash page module is created.
            DeviceInfo = new DeviceInfo<IP60Status, IP60ByteCommand>(contract, FlashPage, this.DeviceInterface, Trace);
            EdgeScan = new EdgeScan<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            FeedRateAdjustments = new FeedRateCalibration<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<IP60Status, IP60ByteCommand>(this.DeviceInterface, contract, Trace);
            InterfaceFirmware = new InterfaceChip<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            LoopUnwinder = new LoopUnwinder<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            PaperChip = new PaperChipReader<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            PrintHead = new PrintHead<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            Production = new ProductionTests<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            StockFeed = new StockFeed<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
            // Apart from DeviceInfo, the modules from Alignment onward take only the contract,
            // interface and trace, so their order among themselves does not matter.
            VirtualButtons = new VirtualButtons<IP60Status, IP60ByteCommand>(contract, this.DeviceInterface, Trace);
        }

        #region Assigned Properties

        /// <summary>
        /// Gets the Trace object used for logging output. 
        /// </summary>
        public ITrace Trace { get; }

        /// <summary>
        /// Gets the Managed Interface used to talk to the printer.
        /// </summary>
        public IManagedInterface<IP60Status, IP60ByteCommand> DeviceInterface { get; }
        #endregion

        #region IIP60Printer
        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="Alignment"]/*'/>
        public IAlignment Alignment { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="CartridgeInfo"]/*'/>
        public IInkCartridge CartridgeInfo { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="ContinuousFeed"]/*'/>
        public IContinuousFeed ContinuousFeed { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="CoreFirmware"]/*'/>
        public ICoreChip CoreFirmware { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="DeviceErrors"]/*'/>
        public IDeviceErrors DeviceErrors { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="DeviceInfo"]/*'/>
        public IDeviceInfo DeviceInfo { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="EdgeScan"]/*'/>
        public IEdgeScan EdgeScan { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="FactoryDefaults"]/*'/>
        public IFactoryDefaults FactoryDefaults { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="FeedRateAdjustments"]/*'/>
        public IFeedRateCalibration FeedRateAdjustments { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="FlashPage"]/*'/>
        public IArbitraryFlashPage FlashPage { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="InterfaceFirmware"]/*'/>
        public IInterfaceChip InterfaceFirmware { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="LoopUnwinder"]/*'/>
        public ILoopUnwinder LoopUnwinder { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="LowInkSettings"]/*'/>
        public IInkLowValues LowInkSettings { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="MiscProperties"]/*'/>
        public IPrinterProperties MiscProperties { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="PaperChip"]/*'/>
        public IPaperChipReader PaperChip { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="PrintHead"]/*'/>
        public IPrintHead PrintHead { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="Production"]/*'/>
        public IProductionTests Production { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="StockFeed"]/*'/>
        public IStockFeed StockFeed { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="UsbSerialNumber"]/*'/>
        public IUsbSerialNumber UsbSerialNumber { get; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="VirtualButtons"]/*'/>
        public IVirtualButtons VirtualButtons { get; }
        #endregion
    }
}
