/*
 * Stands in for an LX3000 printer by combining the shared fake state manager, typed with the
 * LX3000 status and byte command, with twelve fake modules. Every interface property reads its
 * backing fake on each access. All backing fakes except the bottle-and-cartridge one have setters,
 * so that one stays the instance created at construction for the printer's whole lifetime.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions.LX3000;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock
{
    public class FakeLX3000Printer :
        FakeStateManager<LX3000Status, LX3000ByteCommand>,
        ILX3000Printer
    {
        [FakeModule("Alignment")] public FakeAlignment Alignment_Fake { get; set; } = new FakeAlignment();
        /// <summary>
        /// Get-only, unlike the other modules. It can be configured through its own members but not
        /// replaced, so assigning a new fake here does not compile.
        /// </summary>
        [FakeModule("Bottle Info")] public FakeInkBottleCartridge CartridgeAndBottleInfo_Fake { get; } = new FakeInkBottleCartridge();
        [FakeModule("Edge Scan")] public FakeEdgeScan EdgeScan_Fake { get; set; } = new FakeEdgeScan();
        [FakeModule("Feed Behavior")] public FakeFeedBehaviorSettings FeedBehavior_Fake { get; set; } = new FakeFeedBehaviorSettings();
        [FakeModule("FRHH")] public FakeFeedRateCalibrations FeedRateAdjustments_Fake { get; set; } = new FakeFeedRateCalibrations();
        [FakeModule("STM32 Settings")] public FakeInterfaceChip InterfaceFirmware_Fake { get; set; } = new FakeInterfaceChip();
        [FakeModule("Label Sensor")] public FakeLabelSensor LabelSensor_Fake { get; set; } = new FakeLabelSensor();
        /// <summary>
        /// Label Sensor and Loop Sensor are separate fakes with distinct labels. This printer
        /// exposes a loop sensor rather than the loop unwinder that some other fakes carry.
        /// </summary>
        [FakeModule("Loop Sensor")] public FakeLoopSensor LoopSensor_Fake { get; set; } = new FakeLoopSensor();
        [FakeModule("Network Settings")] public FakeNetworkConnection NetworkConnection_Fake { get; set; } = new FakeNetworkConnection();
        [FakeModule("PrintHead Settings")] public FakePrintHead PrintHead_Fake { get; set; } = new FakePrintHead();
        [FakeModule("Production Tests")] public FakeProductionTests Production_Fake { get; set; } = new FakeProductionTests();
        [FakeModule("Stock Feed")] public FakeStockFeed StockFeed_Fake { get; set; } = new FakeStockFeed();

        /// <summary>
        /// The constructors only forward to the base, and the module initializers have already run
        /// by then.
        /// </summary>
        public FakeLX3000Printer(string printerName) : base(printerName)
        {
        }

        public FakeLX3000Printer(string printerName, string driverName) : base(printerName, driverName)
        {
        }

        public IAlignment Alignment => Alignment_Fake;
        public IInkBottleCartridge CartridgeAndBottleInfo => CartridgeAndBottleInfo_Fake;
        public IEdgeScan EdgeScan => EdgeScan_Fake;
        public IFeedBehaviorSettings FeedBehavior => FeedBehavior_Fake;
        public IFeedRateCalibration FeedRateAdjustments => FeedRateAdjustments_Fake;
        public IInterfaceChip InterfaceFirmware => InterfaceFirmware_Fake;
        public ILabelSensor LabelSensor => LabelSensor_Fake;
        public ILoopSensor LoopSensor => LoopSensor_Fake;
        public INetworkConnection NetworkSettings => NetworkConnection_Fake;
        public IPrintHead PrintHead => PrintHead_Fake;
        public IProductionTests Production => Production_Fake;
        public IStockFeed StockFeed => StockFeed_Fake;
    }
}
