/*
 * Extends the fake LX500 printer with the interface chip and RFID modules that IRX500Printer
 * requires.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock
{
    public class FakeRX500Printer : FakeLX500Printer, IRX500Printer
    {
        [FakeModule("STM32 Settings")]
        public FakeInterfaceChip InterfaceFirmware_Fake { get; set; } = new();
        [FakeModule("Rfid Module")]
        public FakeRfidModule RfidModule_Fake { get; set; } = new();

        public FakeRX500Printer(string printerName) : base(printerName)
        {
            // RfidModule is a stored property, not a getter, so it is bound here; assigning
            // RfidModule_Fake later leaves RfidModule pointing at the old object.
            RfidModule = RfidModule_Fake;
        }

        public FakeRX500Printer(string printerName, string driverName) : base(printerName, driverName)
        {
            RfidModule = RfidModule_Fake;
        }

        public IInterfaceChip InterfaceFirmware => InterfaceFirmware_Fake;
        public IRfidModule RfidModule { get; set;  }
    }
}
