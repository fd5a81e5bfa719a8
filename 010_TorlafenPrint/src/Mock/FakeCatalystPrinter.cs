/*
 * Stands in for a Catalyst printer by pairing the shared fake state manager, typed with the
 * Catalyst status and byte command, with eleven fake modules. Each module lives in a settable
 * concrete property tagged with a display label. A matching interface property reads that backing
 * property on every access, so assigning a new fake changes what interface callers get from then
 * on.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions.Catalyst;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock
{
    public class FakeCatalystPrinter :
        FakeStateManager<CatalystStatus, CatalystByteCommand>,
        ICatalystPrinter
    {
        /// <summary>
        /// Each property starts with its own new fake, so two printer instances do not share a
        /// module object unless one is assigned over.
        /// </summary>
        [FakeModule("Alignment")] public FakeAlignment Alignment_Fake { get; set; } = new FakeAlignment();
        [FakeModule("Catalyst Settings")] public FakeCatalystSettings CatalystSettings_Fake { get; set; } = new FakeCatalystSettings();
        [FakeModule("Cut Counter")] public FakeCutCounter CutCounter_Fake { get; set; } = new FakeCutCounter();
        /// <summary>
        /// The display label does not match the member name, so this label and the
        /// InterfaceFirmware property refer to the same module under different names.
        /// </summary>
        [FakeModule("STM32 Settings")] public FakeInterfaceChip InterfaceFirmware_Fake { get; set; } = new FakeInterfaceChip();
        [FakeModule("Label Sensor")] public FakeLabelSensor LabelSensor_Fake { get; set; } = new FakeLabelSensor();
        [FakeModule("Loop Unwinder")] public FakeLoopUnwinder LoopUnwinder_Fake { get; set; } = new FakeLoopUnwinder();
        [FakeModule("Network Settings")] public FakeNetworkConnection NetworkConnection_Fake { get; set; } = new FakeNetworkConnection();
        [FakeModule("Paper Chip")] public FakePaperChipReader PaperChip_Fake { get; set; } = new FakePaperChipReader();
        [FakeModule("Production Tests")] public FakeProductionTests Production_Fake { get; set; } = new FakeProductionTests();
        [FakeModule("Stock Feed")] public FakeStockFeed StockFeed_Fake { get; set; } = new FakeStockFeed();
        [FakeModule("XY Cutter")] public FakeXyCutter XyCutter_Fake { get; set; } = new FakeXyCutter();

        /// <summary>
        /// Both constructors only forward to the base state manager. Property initializers run
        /// before the base constructor, so every module fake already exists during that call.
        /// </summary>
        public FakeCatalystPrinter(string printerName) : base(printerName)
        {
        }

        public FakeCatalystPrinter(string printerName, string driverName) : base(printerName, driverName)
        {
        }

        public IAlignment Alignment => Alignment_Fake;
        public ICutCounter CutCounter => CutCounter_Fake;
        public IInterfaceChip InterfaceFirmware => InterfaceFirmware_Fake;
        public ILabelSensor LabelSensor => LabelSensor_Fake;
        public ILoopUnwinder LoopUnwinder => LoopUnwinder_Fake;
        /// <summary>
        /// NetworkSettings and Settings expose backing fakes whose names differ from theirs:
        /// NetworkConnection_Fake and CatalystSettings_Fake.
        /// </summary>
        public INetworkConnection NetworkSettings => NetworkConnection_Fake;
        public IPaperChipReader PaperChip => PaperChip_Fake;
        public IProductionTests Production => Production_Fake;
        public ICatalystSettings Settings => CatalystSettings_Fake;
        public IStockFeed StockFeed => StockFeed_Fake;
        public IXyCutter XyCutter => XyCutter_Fake;
    }
}
