/*
 * The SmartWrite slide printer, sold on the signature slide.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.OEM.Sakura;
using Torlafen.Print.PrinterDefinitions.Slide;
using Torlafen.Print.Printers;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// Keeps the SlidePrinter behaviour as it is and changes only the device id it reports.
    /// </summary>
    public class SmartWrite_Slide : SlidePrinter
    {
        /// <summary>
        /// Hands every dependency straight to the base printer and keeps nothing itself.
        /// </summary>
        public SmartWrite_Slide(SlidePrinterContract contract, IManagedInterface<Slide2PrinterStatus, SlidePrinterByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(contract, deviceInterface, printQueue, trace)
        {
        }

        /// <summary>
        /// The id is a DeviceEnumValue&lt;SakuraDevices&gt;, so it matches only another
        /// SmartWriteSlide id, never a value from another OEM's enum.
        /// </summary>
        public override IDeviceId DeviceEnum => SakuraDevices.SmartWriteSlide.WrapId<SakuraDevices>();
    }
}
