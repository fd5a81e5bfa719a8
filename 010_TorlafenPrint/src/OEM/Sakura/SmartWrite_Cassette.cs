/*
 * The SmartWrite cassette printer sold on the signature cassette (legacy status packet).
 */
using Torlafen.Common.Logging;
using Torlafen.Print.OEM.Sakura;
using Torlafen.Print.PrinterDefinitions.Cassette;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.Cassette;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// Keeps the CassettePrinter behaviour as it is; only the device id it reports is new.
    /// </summary>
    public class SmartWrite_Cassette : Printers.Cassette.CassettePrinter
    {
        /// <summary>
        /// Hands every dependency straight to the base printer and adds no state of its own.
        /// </summary>
        public SmartWrite_Cassette(CassetteContract contract, IManagedInterface<CassettePrinterStatus, CassettePrinterByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(contract, deviceInterface, printQueue, trace)
        {
        }

        /// <summary>
        /// Naming the enum type makes a DeviceEnumValue&lt;SakuraDevices&gt;, which equals another
        /// id only when that id holds this same member.
        /// </summary>
        public override IDeviceId DeviceEnum => SakuraDevices.SmartWriteCassette.WrapId<SakuraDevices>();
    }
}
