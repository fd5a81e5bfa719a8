/*
 * Adds an interface-firmware module to the LX500 printer it extends and reports itself under the
 * J2000 device id; everything else comes from the base class.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.OEM.Syranex;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.LX500;

namespace Torlafen.Print.OEM
{
    public class J2000 : LX500Printer, IJ2000Printer, ILX500Printer
    {
        public J2000(Printers.LX500Definitions.StatusContractLX500 contract, IManagedInterface<LX500Status, LX500ByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(contract, deviceInterface, printQueue, trace)
        {
            // Runs after the base constructor, so it takes Contract, DeviceInterface and Trace
            // from the base class.
            this.InterfaceFirmware = new InterfaceChip<LX500Status, LX500ByteCommand>(this.Contract, this.DeviceInterface, this.Trace);
        }

        public override IDeviceId DeviceEnum => SyranexDevices.J2000.WrapId();

        public IInterfaceChip InterfaceFirmware { get; }
    }
}
