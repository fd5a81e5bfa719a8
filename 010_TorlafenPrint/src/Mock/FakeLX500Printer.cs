/*
 * Stands in for an LX500 printer. The shared fake state manager, typed with the LX500 status and
 * byte command, carries eight fake modules in settable properties with display labels. Each
 * interface property re-reads its backing fake on every access, so a replaced fake takes effect at
 * once.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock
{
    public class FakeLX500Printer :
        FakeStateManager<LX500Status, LX500ByteCommand>,
        ILX500Printer
    {
        [FakeModule("Alignment")] public FakeAlignment Alignment_Fake { get; set; } = new FakeAlignment();
        /// <summary>
        /// This printer's cartridge fake uses the Rushmore pen model, where the other fakes here
        /// use Juno.
        /// </summary>
        [FakeModule("Cartridge Info")] public FakeInkCartridge CartridgeInfo_Fake { get; set; } = new FakeInkCartridge(PenModels.Rushmore);
        [FakeModule("Edge Scan")] public FakeEdgeScan EdgeScan_Fake { get; set; } = new FakeEdgeScan();
        [FakeModule("Feed Behavior")] public FakeFeedBehaviorSettings FeedBehavior_Fake { get; set; } = new FakeFeedBehaviorSettings();
        [FakeModule("Label Sensor")] public FakeLabelSensor LabelSensor_Fake { get; set; } = new FakeLabelSensor();
        [FakeModule("PrintHead Settings")] public FakePrintHead PrintHead_Fake { get; set; } = new FakePrintHead();
        [FakeModule("Stock Feed")] public FakeStockFeed StockFeed_Fake { get; set; } = new FakeStockFeed();
        [FakeModule("Virtual Buttons")] public FakeVirtualButtons VirtualButtons_Fake { get; set; } = new FakeVirtualButtons();

        /// <summary>
        /// Both constructors forward to the base without extra set-up.
        /// </summary>
        public FakeLX500Printer(string printerName) : base(printerName)
        {
        }

        public FakeLX500Printer(string printerName, string driverName) : base(printerName, driverName)
        {
        }

        public IAlignment Alignment => Alignment_Fake;
        public IInkCartridge CartridgeInfo => CartridgeInfo_Fake;
        public IEdgeScan EdgeScan => EdgeScan_Fake;
        public IFeedBehaviorSettings FeedBehavior => FeedBehavior_Fake;
        /// <summary>
        /// Unlike the module properties, HasRfid is plain stored state with no backing fake. It
        /// starts false and changes only when assigned.
        /// </summary>
        public bool HasRfid { get; set; }
        public ILabelSensor LabelSensor => LabelSensor_Fake;
        public IPrintHead PrintHead => PrintHead_Fake;
        public IStockFeed StockFeed => StockFeed_Fake;
        public IVirtualButtons VirtualButtons => VirtualButtons_Fake;
    }
}
