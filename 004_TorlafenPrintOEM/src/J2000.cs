/*
 * Defines J2000 as a variant of LX500 that registers under its own driver name, "J2000", while
 * reusing the LX500 default driver's DLL, INF and INI files. It adds one interface-firmware
 * module. That module reads and writes through the StatusConnection inherited from LX500, uses the
 * LX500 status and byte command types, and logs to the printer's trace.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX500;

namespace Torlafen.Print.OEM
{
    public class J2000 : LX500, IJ2000Printer
    {
        /// <summary>
        /// Only the driver name differs from LX500.DefaultDriver. The other three values are read
        /// from that field when this one is initialised.
        /// </summary>
        public static PrinterDriverInfo DefaultDriver = new PrinterDriverInfo("J2000",
                                                                              LX500.DefaultDriver.DllString,
                                                                              LX500.DefaultDriver.InfName,
                                                                              LX500.DefaultDriver.IniName);
        public override string CodeName 
        {
            get
            {
                return "J2000";
            }
        }

        public override IDriverInfo Driver
        {
            get 
            {
                return DefaultDriver;
            }
        }



        public IInterfaceChip InterfaceFirmware { get; }

        /// <summary>
        /// The base constructor runs first, so the inherited StatusConnection and Trace already
        /// exist when the chip module is built.
        /// </summary>
        public J2000(IConnectToDevice strategy, PrintQueueInstance printerName, System.Diagnostics.TraceSource trace) : base(strategy, printerName, trace)
        {
            var s = new StatusContractLX500();
            InterfaceFirmware = new InterfaceChip<LX500Status, LX500ByteCommand>(s, StatusConnection, this.Trace);
        }
    }
}
