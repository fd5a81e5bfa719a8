/*
 * Assembles the J4000 printer. Its constructor first opens a managed status connection over the
 * device connection, using one J4000Contract instance. It then builds each hardware module on that
 * same connection, contract and trace source. Order matters: DeviceErrors must come before the
 * flash manager and the flash page, and the flash manager must come before DeviceInfo and
 * NetworkSettings. The cartridge, loop sensor, low ink, production and misc properties all return
 * one J4000Settings object. CurrentState is computed from the cached status and the online flag.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.OEM.J4000Definitions;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// Stand-alone model built on TorlafenPrinter with J4000 status and byte command types; it does
    /// not derive from LX910, so every module is created in its own constructor.
    /// </summary>
    public class J4000 :TorlafenPrinter, IJ4000Printer
    {
        /// <summary>
        /// Unlike J2000, which borrows LX500's files, this entry names the J4000's own DLL, INF and
        /// INI files.
        /// </summary>
        public static PrinterDriverInfo DefaultDriver = new PrinterDriverInfo("J4000",
                                                                              "J4000_d.dll",
                                                                              "J4000.inf",
                                                                              "J4000.ini");
        protected internal J4000(IConnectToDevice connection, PrintQueueInstance printer, System.Diagnostics.TraceSource traceSource) : base(connection, printer, traceSource)
        {
            // This one contract object is passed to every module below as its status, flash and
            // command definitions.
            var s = new J4000Contract();
            // This is assigned first because every module created below is built on this
            // connection.
            StatusConnection = new ManagedStatusConnection<J4000Status, J4000ByteCommand>(connection, s, Trace);
            DeviceErrors = new DeviceErrors<J4000Status, ErrorFlagsLX910, J4000ByteCommand>(StatusConnection, s, Trace);
            // This object streams data to and from serial flash. DeviceInfo and NetworkSettings
            // both use it, and it reports failures through DeviceErrors, which must therefore
            // already be set.
            var streamingFlash = new SerialFlashManager<J4000Status, J4000ByteCommand>(StatusConnection, serialPort: 2, flash: s, Trace, DeviceErrors);
            // The settings object receives this printer while the constructor is still running, so
            // properties assigned after this line are still unset at that moment.
            J4000Settings = new J4000Settings(this, Trace);
            // MiscProperties and J4000Settings refer to the same object.
            MiscProperties = J4000Settings;
            Alignment = new Alignment<J4000Status, J4000ByteCommand>(StatusConnection, s, Trace);
            CoreFirmware = new CoreChip<J4000Status, J4000ByteCommand>(s, StatusConnection, Trace);
            DeviceInfo = new DeviceInfo<J4000Status, J4000ByteCommand>(streamingFlash, s, StatusConnection, Trace);
            EdgeScan = new EdgeScan<J4000Status, J4000ByteCommand>(s, StatusConnection, Trace);
            FactoryDefaults = new FactoryDefaultsModule<J4000Status, J4000ByteCommand>(StatusConnection, s, Trace);
            FeedBehavior = new FeedBehaviorSettings<J4000Status, J4000ByteCommand>(s, StatusConnection, Trace);
            FeedRateAdjustments = new FeedRateCalibration<J4000Status, J4000ByteCommand>(s, StatusConnection, Trace);
            FlashPage = new ArbitraryFlashPage<J4000Status, J4000ByteCommand>(StatusConnection, DeviceErrors, s, Trace);
            InterfaceFirmware = new InterfaceChip<J4000Status, J4000ByteCommand>(s, StatusConnection, Trace);
            LabelSensor = new LabelSensor<J4000Status, J4000ByteCommand>(s, StatusConnection, Trace);
            NetworkSettings = new FlashPageNetworkSettings<J4000Status, J4000ByteCommand>(s, streamingFlash, StatusConnection, Trace);
            PrintHead = new PrintHead<J4000Status, J4000ByteCommand>(s, StatusConnection, Trace);
            StockFeed = new StockFeed<J4000Status, J4000ByteCommand>(s, StatusConnection, Trace);
            UsbSerialNumber = new UsbSerialNumber<J4000Status, J4000ByteCommand>(s, StatusConnection, Trace);
        }
        
        public override string CodeName
        {
            get 
            {
                return "J4000";
            }
        }

        public IDriverInfo Driver
        {
            get 
            {
                return DefaultDriver;
            }
        }

        /// <summary>
        /// This exposes the typed StatusConnection through the generic print-queue interface, so
        /// both refer to the same connection.
        /// </summary>
        public override IManagedInterfaceWithPrintQueue GenericManaged
        {
            get
            {
                return StatusConnection;
            }
        }
        /// <summary>
        /// The property is getter-only, so it can be set only in the constructor and never replaced
        /// afterwards.
        /// </summary>
        public ManagedStatusConnection<J4000Status, J4000ByteCommand> StatusConnection { get; }

        /// <summary>
        /// This hands back whatever StatusConnection has cached, without building a status of its
        /// own.
        /// </summary>
        public J4000Status GetCachedStatus()
        {
            return StatusConnection.GetCachedStatus();
        }

        public override SystemStatus CurrentState
        {
            get
            {
                // The printer's online flag and the SystemStatus field of the cached status are
                // combined by StatusUtility into one overall state.
                return StatusUtility.ParseSystemStatus(IsOnline, GetCachedStatus().SystemStatus);
            }
        }

        public IAlignment Alignment { get; }

        /// <summary>
        /// This returns J4000Settings, like the loop sensor, low ink and production properties.
        /// </summary>
        public IInkCartridge CartridgeInfo
        {
            get
            {
                return J4000Settings;
            }
        }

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

        public ILoopSensor LoopSensor
        {
            get
            {
                return J4000Settings;
            }
        }

        public IInkLowValues LowInkSettings
        {
            get
            {
                return J4000Settings;
            }
        }

        public override IPrinterProperties MiscProperties { get; }

        public INetworkConnection NetworkSettings { get; }

        public IPrintHead PrintHead { get; }

        public IProductionTests Production 
        {
            get
            {
                return J4000Settings;
            }
        }

        public IStockFeed StockFeed { get; }

        public IUsbSerialNumber UsbSerialNumber { get; }
    }
}
