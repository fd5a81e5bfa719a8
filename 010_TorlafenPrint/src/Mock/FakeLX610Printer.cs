/*
 * Stands in for an LX610 printer by typing the generic fake state manager to the LX610 status and
 * command types and attaching one fake object per hardware module. Each module is a settable
 * property tagged with FakeModule and a display label, paired with a getter that exposes it
 * through the module interface ILX610Printer requires. The cartridge fake starts with the Juno pen
 * model; every other module starts from its parameterless constructor.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface.StatusParsing;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX610;
using Torlafen.Print.Printers;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Print.Mock
{
    public class FakeLX610Printer : FakeStateManager<LX610Status, LX610ByteCommand>, ILX610Printer
    {
        [FakeModule("Alignment")]
        public FakeAlignment Alignment_Fake { get; set; } = new();
        [FakeModule("Cartridge Info")]
        public FakeInkCartridge CartridgeInfo_Fake { get; set; } = new(PenModels.Juno);
        [FakeModule("Cut Counter")]
        public FakeCutCounter CutCounter_Fake { get; set; } = new();
        [FakeModule("Edge Scan")]
        public FakeEdgeScan EdgeScan_Fake { get; set; } = new();
        /// <summary>
        /// The FakeModule label is set on its own and need not match the property name, as FRHH
        /// here shows.
        /// </summary>
        [FakeModule("FRHH")]
        public FakeFeedRateCalibrations FeedRateAdjustments_Fake { get; set; } = new();
        [FakeModule("STM32 Settings")]
        public FakeInterfaceChip InterfaceFirmware_Fake { get; set; } = new();
        [FakeModule("Label Sensor")]
        public FakeLabelSensor LabelSensor_Fake { get; set; } = new();
        [FakeModule("Loop Unwinder")]
        public FakeLoopUnwinder LoopUnwinder_Fake { get; set; } = new();
        [FakeModule("Low Ink Values")]
        public FakeInkLowValues LowInk_Fake { get; set; } = new();
        [FakeModule("Paper Chip")]
        public FakePaperChipReader PaperChip_Fake { get; set; } = new();
        [FakeModule("PrintHead Settings")]
        public FakePrintHead PrintHead_Fake { get; set; } = new();
        [FakeModule("Production Tests")]
        public FakeProductionTests Production_Fake { get; set; } = new();
        [FakeModule("Stock Feed")]
        public FakeStockFeed StockFeed_Fake { get; set; } = new();
        [FakeModule("XY Cutter")]
        public FakeXyCutter XyCutter_Fake { get; set; } = new();

        /// <summary>
        /// Both constructors only forward to the state manager base, which builds the fake managed
        /// interface; the second also passes a driver name.
        /// </summary>
        public FakeLX610Printer(string printerName) : base(printerName)
        {
        }

        public FakeLX610Printer(string printerName, string driverName) : base(printerName, driverName)
        {
        }

        /// <summary>
        /// Each getter reads the current value of its _Fake property on every call, so a test that
        /// assigns a new fake after construction is seen through the interface at once.
        /// </summary>
        public IAlignment Alignment => Alignment_Fake;
        public IInkCartridge CartridgeInfo => CartridgeInfo_Fake;
        public ICutCounter CutCounter => CutCounter_Fake;
        public IEdgeScan EdgeScan => EdgeScan_Fake;
        public IFeedRateCalibration FeedRateAdjustments => FeedRateAdjustments_Fake;
        public IInterfaceChip InterfaceFirmware => InterfaceFirmware_Fake;
        public ILabelSensor LabelSensor => LabelSensor_Fake;
        public ILoopUnwinder LoopUnwinder => LoopUnwinder_Fake;
        public IInkLowValues LowInkSettings => LowInk_Fake;
        public IPaperChipReader PaperChip => PaperChip_Fake;
        public IPrintHead PrintHead => PrintHead_Fake;
        public IProductionTests Production => Production_Fake;
        public IStockFeed StockFeed => StockFeed_Fake;
        /// <summary>
        /// The interface property names are fixed by ILX610Printer and differ from some fake names,
        /// e.g. LowInkSettings returns LowInk_Fake.
        /// </summary>
        public IXyCutter XyCutter => XyCutter_Fake;
    }
}
