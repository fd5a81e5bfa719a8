/*
 * Stands in for an Eddie printer by combining the shared fake state manager, typed with the Eddie
 * status and byte command, with six fake modules. Each interface property reads its settable
 * backing fake on every access, so a fake replaced through its setter shows through the interface
 * immediately.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions.Eddie;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock
{
    public class FakeEddiePrinter :
        FakeStateManager<EddieStatus, EddieByteCommand>, 
        IEddiePrinter
    {
        /// <summary>
        /// The cartridge fake is built for the Juno pen model; a different model needs a new
        /// instance assigned here.
        /// </summary>
        [FakeModule("Cartridge Info")] public FakeInkCartridge CartridgeInfo_Fake { get; set; } = new FakeInkCartridge(PenModels.Juno);
        [FakeModule("Eddie Settings")] public FakeEddieSettings EddieSettings_Fake { get; set; } = new FakeEddieSettings();
        [FakeModule("STM32 Settings")] public FakeInterfaceChip InterfaceFirmware_Fake { get; set; } = new FakeInterfaceChip();
        [FakeModule("Low Ink Values")] public FakeInkLowValues LowInk_Fake { get; set; } = new FakeInkLowValues();
        [FakeModule("Network Settings")] public FakeNetworkConnection NetworkSettings_Fake { get; set; } = new FakeNetworkConnection();
        [FakeModule("PrintHead Settings")] public FakePrintHead PrintHead_Fake { get; set; } = new FakePrintHead();

        /// <summary>
        /// Either constructor simply forwards to the base. The module initializers have already run
        /// before the base call either way.
        /// </summary>
        public FakeEddiePrinter(string printerName) : base(printerName)
        {
        }

        public FakeEddiePrinter(string printerName, string driverName) : base(printerName, driverName)
        {
        }

        public IInkCartridge CartridgeInfo => CartridgeInfo_Fake;
        public IEddieSettings EddieSettings => EddieSettings_Fake;
        public IInterfaceChip InterfaceFirmware => InterfaceFirmware_Fake;
        /// <summary>
        /// LowInkSettings and EddieSettings surface the LowInk_Fake and EddieSettings_Fake backing
        /// properties.
        /// </summary>
        public IInkLowValues LowInkSettings => LowInk_Fake;
        public INetworkConnection NetworkSettings => NetworkSettings_Fake;
        public IPrintHead PrintHead => PrintHead_Fake;
    }
}
