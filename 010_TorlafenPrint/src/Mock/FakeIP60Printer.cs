/*
 * Stands in for an IP60 printer. The shared fake state manager, typed with the IP60 status and
 * byte command, carries thirteen fake modules, each held in a settable concrete property tagged
 * with a display label. The interface properties are expression-bodied and re-read their backing
 * property on every call, so later callers receive whatever fake was last assigned through a
 * setter. Assigning a new fake copies no state from the old module.
 */
using Torlafen.Common.Functional;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions.IP60;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.IP60Definitions;

namespace Torlafen.Print.Mock
{
    public class FakeIP60Printer :
        FakeStateManager<IP60Status, IP60ByteCommand>,
        IIP60Printer
    {
        [FakeModule("Alignment")] public FakeAlignment Alignment_Fake { get; set; } = new FakeAlignment();
        /// <summary>
        /// The cartridge starts as the Juno pen model.
        /// </summary>
        [FakeModule("Cartridge Info")] public FakeInkCartridge CartridgeInfo_Fake { get; set; } = new FakeInkCartridge(PenModels.Juno);
        [FakeModule("Continuous Feed")] public FakeContinuousFeed ContinuousFeed_Fake { get; set; } = new FakeContinuousFeed();
        [FakeModule("Edge Scan")] public FakeEdgeScan EdgeScan_Fake { get; set; } = new FakeEdgeScan();
        /// <summary>
        /// This display label does not match the FeedRateAdjustments name that the interface
        /// exposes.
        /// </summary>
        [FakeModule("FRHH")] public FakeFeedRateCalibrations FeedRateAdjustments_Fake { get; set; } = new FakeFeedRateCalibrations();
        [FakeModule("STM32 Settings")] public FakeInterfaceChip InterfaceFirmware_Fake { get; set; } = new FakeInterfaceChip();
        [FakeModule("Loop Unwinder")] public FakeLoopUnwinder LoopUnwinder_Fake { get; set; } = new FakeLoopUnwinder();
        [FakeModule("Low Ink Values")] public FakeInkLowValues LowInk_Fake { get; set; } = new FakeInkLowValues();
        [FakeModule("Paper Chip")] public FakePaperChipReader PaperChip_Fake { get; set; } = new FakePaperChipReader();
        [FakeModule("PrintHead Settings")] public FakePrintHead PrintHead_Fake { get; set; } = new FakePrintHead();
        [FakeModule("Production Tests")] public FakeProductionTests Production_Fake { get; set; } = new FakeProductionTests();
        [FakeModule("Stock Feed")] public FakeStockFeed StockFeed_Fake { get; set; } = new FakeStockFeed();
        [FakeModule("Virtual Buttons")] public FakeVirtualButtons VirtualButtons_Fake { get; set; } = new FakeVirtualButtons();

        /// <summary>
        /// Both constructors forward to the base state manager and add nothing. Property
        /// initializers run before the base constructor, so every module fake already exists while
        /// the base constructor body runs.
        /// </summary>
        public FakeIP60Printer(string printerName) : base(printerName)
        {
        }

        public FakeIP60Printer(string printerName, string driverName) : base(printerName, driverName)
        {
        }

        public IAlignment Alignment => Alignment_Fake;
        public IInkCartridge CartridgeInfo => CartridgeInfo_Fake;
        public IContinuousFeed ContinuousFeed => ContinuousFeed_Fake;
        public IEdgeScan EdgeScan => EdgeScan_Fake;
        public IFeedRateCalibration FeedRateAdjustments => FeedRateAdjustments_Fake;
        public IInterfaceChip InterfaceFirmware => InterfaceFirmware_Fake;
        public ILoopUnwinder LoopUnwinder => LoopUnwinder_Fake;
        /// <summary>
        /// LowInkSettings is the interface name for the LowInk_Fake backing property.
        /// </summary>
        public IInkLowValues LowInkSettings => LowInk_Fake;
        public IPaperChipReader PaperChip => PaperChip_Fake;
        public IPrintHead PrintHead => PrintHead_Fake;
        public IProductionTests Production => Production_Fake;
        public IStockFeed StockFeed => StockFeed_Fake;
        public IVirtualButtons VirtualButtons => VirtualButtons_Fake;
    }
}
