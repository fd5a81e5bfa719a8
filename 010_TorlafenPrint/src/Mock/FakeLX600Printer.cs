/*
 * Stands in for an LX600 printer by joining the shared fake state manager, typed with the LX600
 * status and byte command, with twelve fake modules. Each module sits in a settable concrete
 * property carrying a display label. The matching interface property reads that property on every
 * access, so assigning a new fake redirects all later interface calls and leaves the old one
 * untouched.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions.LX600;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock
{
    public class FakeLX600Printer :
        FakeStateManager<LX600Status, LX600ByteCommand>,
        ILX600Printer
    {
        [FakeModule("Alignment")] public FakeAlignment Alignment_Fake { get; set; } = new FakeAlignment();
        /// <summary>
        /// The cartridge starts on the Juno pen model; another model needs a new FakeInkCartridge
        /// assigned here.
        /// </summary>
        [FakeModule("Cartridge Info")] public FakeInkCartridge CartridgeInfo_Fake { get; set; } = new FakeInkCartridge(PenModels.Juno);
        /// <summary>
        /// The cut counter and loop unwinder are modules this printer shares with the Catalyst
        /// fake, but each printer creates its own instances.
        /// </summary>
        [FakeModule("Cut Counter")] public FakeCutCounter CutCounter_Fake { get; set; } = new FakeCutCounter();
        [FakeModule("Edge Scan")] public FakeEdgeScan EdgeScan_Fake { get; set; } = new FakeEdgeScan();
        [FakeModule("FRHH")] public FakeFeedRateCalibrations FeedRateAdjustments_Fake { get; set; } = new FakeFeedRateCalibrations();
        [FakeModule("STM32 Settings")] public FakeInterfaceChip InterfaceFirmware_Fake { get; set; } = new FakeInterfaceChip();
        [FakeModule("Label Sensor")] public FakeLabelSensor LabelSensor_Fake { get; set; } = new FakeLabelSensor();
        [FakeModule("Loop Unwinder")] public FakeLoopUnwinder LoopUnwinder_Fake { get; set; } = new FakeLoopUnwinder();
        [FakeModule("Low Ink Values")] public FakeInkLowValues LowInk_Fake { get; set; } = new FakeInkLowValues();
        [FakeModule("PrintHead Settings")] public FakePrintHead PrintHead_Fake { get; set; } = new FakePrintHead();
        [FakeModule("Production Tests")] public FakeProductionTests Production_Fake { get; set; } = new FakeProductionTests();
        [FakeModule("Stock Feed")] public FakeStockFeed StockFeed_Fake { get; set; } = new FakeStockFeed();

        /// <summary>
        /// Property initializers run before the base constructor, so every module fake exists while
        /// the base constructor runs, whichever overload is used.
        /// </summary>
        public FakeLX600Printer(string printerName) : base(printerName)
        {
        }

        public FakeLX600Printer(string printerName, string driverName) : base(printerName, driverName)
        {
        }

        public IAlignment Alignment => Alignment_Fake;
        public IInkCartridge CartridgeInfo => CartridgeInfo_Fake;
        public ICutCounter CutCounter => CutCounter_Fake;
        public IEdgeScan EdgeScan => EdgeScan_Fake;
        public IFeedRateCalibration FeedRateAdjustments => FeedRateAdjustments_Fake;
        public IInterfaceChip InterfaceFirmware => InterfaceFirmware_Fake;
        public ILabelSensor LabelSensor => LabelSensor_Fake;
        public ILoopUnwinder LoopUnwinder => LoopUnwinder_Fake;
        /// <summary>
        /// LowInkSettings exposes the LowInk_Fake property under a different name.
        /// </summary>
        public IInkLowValues LowInkSettings => LowInk_Fake;
        public IPrintHead PrintHead => PrintHead_Fake;
        public IProductionTests Production => Production_Fake;
        public IStockFeed StockFeed => StockFeed_Fake;
    }
}
