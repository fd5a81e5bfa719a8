/*
 * Stands in for an LX910 printer by typing the generic fake state manager to the LX910 status and
 * command types and attaching one settable, FakeModule-labelled fake per module. Compared with the
 * LX610 fake, this set adds feed behaviour, loop sensor and network modules and has no cut
 * counter, loop unwinder, paper chip or XY cutter. Every interface getter returns the current fake
 * property, so replacing a fake is visible to callers straight away.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface.StatusParsing;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Printers;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Print.Mock
{
    public class FakeLX910Printer : FakeStateManager<LX910Status, LX910ByteCommand>, ILX910Printer
    {
        [FakeModule("Alignment")]
        public FakeAlignment Alignment_Fake { get; set; } = new();
        /// <summary>
        /// The cartridge fake is the only module created with an argument, the Juno pen model;
        /// assign a new instance to test another model.
        /// </summary>
        [FakeModule("Cartridge Info")]
        public FakeInkCartridge CartridgeInfo_Fake { get; set; } = new(PenModels.Juno);
        [FakeModule("Edge Scan")]
        public FakeEdgeScan EdgeScan_Fake { get; set; } = new();
        [FakeModule("Feed Behavior")]
        public FakeFeedBehaviorSettings FeedBehavior_Fake { get; set; } = new();
        [FakeModule("FRHH")]
        public FakeFeedRateCalibrations FeedRateAdjustments_Fake { get; set; } = new();
        [FakeModule("STM32 Settings")]
        public FakeInterfaceChip InterfaceFirmware_Fake { get; set; } = new();
        [FakeModule("Label Sensor")]
        public FakeLabelSensor LabelSensor_Fake { get; set; } = new();
        [FakeModule("Loop Sensor")]
        public FakeLoopSensor LoopSensor_Fake { get; set; } = new();
        [FakeModule("Low Ink Values")]
        public FakeInkLowValues LowInk_Fake { get; set; } = new();
        [FakeModule("Network Settings")]
        public FakeNetworkConnection NetworkConnection_Fake { get; set; } = new();
        [FakeModule("PrintHead Settings")]
        public FakePrintHead PrintHead_Fake { get; set; } = new();
        [FakeModule("Production Tests")]
        public FakeProductionTests Production_Fake { get; set; } = new();
        [FakeModule("Stock Feed")]
        public FakeStockFeed StockFeed_Fake { get; set; } = new();

        /// <summary>
        /// Constructors pass straight to the state manager base, which creates the fake device
        /// interface the printer reads from.
        /// </summary>
        public FakeLX910Printer(string printerName) : base(printerName)
        {
        }

        public FakeLX910Printer(string printerName, string driverName) : base(printerName, driverName)
        {
        }

        public IAlignment Alignment => Alignment_Fake;
        public IInkCartridge CartridgeInfo => CartridgeInfo_Fake;
        public IEdgeScan EdgeScan => EdgeScan_Fake;
        public IFeedBehaviorSettings FeedBehavior => FeedBehavior_Fake;
        public IFeedRateCalibration FeedRateAdjustments => FeedRateAdjustments_Fake;
        public IInterfaceChip InterfaceFirmware => InterfaceFirmware_Fake;
        public ILabelSensor LabelSensor => LabelSensor_Fake;
        public ILoopSensor LoopSensor => LoopSensor_Fake;
        public IInkLowValues LowInkSettings => LowInk_Fake;
        /// <summary>
        /// The interface calls this NetworkSettings while the fake property is
        /// NetworkConnection_Fake; both refer to the same object.
        /// </summary>
        public INetworkConnection NetworkSettings => NetworkConnection_Fake;
        public IPrintHead PrintHead => PrintHead_Fake;
        public IProductionTests Production => Production_Fake;
        public IStockFeed StockFeed => StockFeed_Fake;
    }
}
