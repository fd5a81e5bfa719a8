/*
 * Builds an LX3000 printer object from one typed device interface, one contract and one trace,
 * creating a module object for each hardware function and exposing it through ILX3000Printer. All
 * modules share the same DeviceInterface, so their commands and status reads go over one link.
 * DeviceErrors feeds FlashPage, and FlashPage in turn feeds both NetworkSettings and DeviceInfo,
 * which fixes the order of those constructions. A single public LX3000Settings object stands
 * behind several interface views, including cartridge and bottle info, the loop sensor, production
 * tests and miscellaneous properties.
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
    using PrinterDefinitions;
    using PrinterDefinitions.LX3000;

    /// <summary>
    /// LX3000 Printer
    /// </summary>
    public class LX3000 : PrinterBase, ILX3000Printer
    {
        /// <summary>
        /// Creates an instance of the printer
        /// </summary>
        /// <param name="contract">The hardware contract for LX3000.</param>
        /// <param name="deviceInterface">The device communications interface</param>
        /// <param name="printQueue">The print queue</param>
        /// <param name="trace">The logging object to use.</param>
        public LX3000(LX3000Contract contract, IManagedInterface<LX3000Status, LX3000ByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(deviceInterface, printQueue, TorlafenDevices.LX3000.WrapId(), trace)
        {
            // Kept as the typed LX3000 interface so modules and LX3000Settings can work with
            // LX3000Status and LX3000ByteCommand; it is assigned first because every module below
            // receives it.
            DeviceInterface = deviceInterface;
            Trace = trace;

            DeviceErrors = new DeviceErrors<LX3000Status, ErrorFlags_LX3000, LX3000ByteCommand>(this.DeviceInterface, contract, Trace);
            // Needs DeviceErrors from the line above and must exist before NetworkSettings and
            // DeviceInfo, which both take it; moving it later would pass them null.
            FlashPage = new ArbitraryFlashPage<LX3000Status, LX3000ByteCommand>(this.DeviceInterface, DeviceErrors, contract, 2, Trace);

            // Unlike most modules, this one also takes FlashPage, so it depends on the flash page
            // module being built first.
            NetworkSettings = new FlashPageNetworkSettings<LX3000Status, LX3000ByteCommand>(contract, FlashPage, this.DeviceInterface, Trace);

            // Settings is created once and returned by MiscProperties, CartridgeAndBottleInfo,
            // LoopSensor and Production, so all four are the same object; the latter three are
            // computed from Settings, which is get-only, so they cannot drift apart after
            // construction.
            Settings = new LX3000Settings(this);
            MiscProperties = Settings;

            // Alignment and FactoryDefaults take the interface before the contract, unlike the
            // other modules; keep this order when editing these calls.
            Alignment = new Alignment<LX3000Status, LX3000ByteCommand>(this.DeviceInterface, contract, Trace);
            CoreFirmware = new CoreChip<LX3000Status, LX3000ByteCommand>(contract, this.DeviceInterface, Trace);
            // Depends on FlashPage in the same way NetworkSettings does.
            DeviceInfo = new DeviceInfo<LX3000Status, LX3000ByteCommand>(contract, FlashPage, this.DeviceInterface, Trace);
            EdgeScan = new EdgeScan<LX3000Status, LX3000ByteCommand>(contract, this.DeviceInterface, Trace);
            FeedBehavior = new FeedBehaviorSettings<LX3000Status, LX3000ByteCommand>(contract, this.DeviceInterface, Trace);
            FeedRateAdjustments = new FeedRateCalibration<LX3000Status, LX3000ByteCommand>(contract, this.DeviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<LX3000Status, LX3000ByteCommand>(this.DeviceInterface, contract, Trace);
            InterfaceFirmware = new InterfaceChip<LX3000Status, LX3000ByteCommand>(contract, this.DeviceInterface, Trace);
            // LabelSensor and FeedBehavior exist here but not on the IP60, while continuous feed,
            // loop unwinder, paper chip and virtual buttons have no LX3000 module.
            LabelSensor = new LabelSensor<LX3000Status, LX3000ByteCommand>(contract, this.DeviceInterface, Trace);

            // The remaining modules take only contract, interface and trace, so their order among
            // themselves does not matter.
            PrintHead = new PrintHead<LX3000Status, LX3000ByteCommand>(contract, this.DeviceInterface, Trace);
            StockFeed = new StockFeed<LX3000Status, LX3000ByteCommand>(contract, this.DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<LX3000Status, LX3000ByteCommand>(contract, this.DeviceInterface, Trace);
        }

        #region Assigned Properties

        /// <summary>
        /// Gets the Managed Interface used to talk to the printer.
        /// </summary>
        public IManagedInterface<LX3000Status, LX3000ByteCommand> DeviceInterface { get; }

        /// <summary>
        /// Gets the Trace object used for logging output. 
        /// </summary>
        public ITrace Trace { get; }
        #endregion

        #region ILX3000Printer

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="Alignment"]/*'/>
        public IAlignment Alignment { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="CartridgeAndBottleInfo"]/*'/>
        public IInkBottleCartridge CartridgeAndBottleInfo => Settings;

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="CoreFirmware"]/*'/>
        public ICoreChip CoreFirmware { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="DeviceErrors"]/*'/>
        public IDeviceErrors DeviceErrors { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="DeviceInfo"]/*'/>
        public IDeviceInfo DeviceInfo { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="EdgeScan"]/*'/>
        public IEdgeScan EdgeScan { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="FactoryDefaults"]/*'/>
        public IFactoryDefaults FactoryDefaults { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="FeedBehavior"]/*'/>
        public IFeedBehaviorSettings FeedBehavior { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="FeedRateAdjustments"]/*'/>
        public IFeedRateCalibration FeedRateAdjustments { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="FlashPage"]/*'/>
        public IArbitraryFlashPage FlashPage { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="InterfaceFirmware"]/*'/>
        public IInterfaceChip InterfaceFirmware { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="LabelSensor"]/*'/>
        public ILabelSensor LabelSensor { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="LoopSensor"]/*'/>
        public ILoopSensor LoopSensor => Settings;

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="MiscProperties"]/*'/>
        public IPrinterProperties MiscProperties { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="NetworkSettings"]/*'/>
        public INetworkConnection NetworkSettings { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="PrintHead"]/*'/>
        public IPrintHead PrintHead { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="Production"]/*'/>
        public IProductionTests Production => Settings;

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="Settings"]/*'/>
        public LX3000Settings Settings { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="StockFeed"]/*'/>
        public IStockFeed StockFeed { get; }

        /// <include file='LX3000_xmldoc.xml' path='LX3000/Properties/Property[@name="UsbSerialNumber"]/*'/>
        public IUsbSerialNumber UsbSerialNumber { get; }
        #endregion
    }
}
