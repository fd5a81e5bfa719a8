/*
 * Defines the CIJ4800 model as an LX500Printer. Its only behaviour of its own is the device id it
 * reports.
 */
namespace Torlafen.Print.OEM.DrariLio
{
    using global::Torlafen.Common.Logging;
    using Printers;
    using Printers.LX500Definitions;
    using PrinterDefinitions.LX500;

    public class CIJ4800 : LX500Printer
    {
        public CIJ4800(StatusContractLX500 contract, IManagedInterface<LX500Status, LX500ByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(contract, deviceInterface, printQueue, trace)
        {}

        /// <summary>
        /// Returns the DrariLio CIJ4800 enum member wrapped as an IDeviceId. The explicit type
        /// argument names DrariLioDevices as the enum.
        /// </summary>
        public override IDeviceId DeviceEnum => DrariLioDevices.CIJ4800.WrapId<DrariLioDevices>();
    }
}
