/*
 * Defines the CLPv8 model as a Catalyst printer that adds only its Welvilin device id.
 */
namespace Torlafen.Print.OEM.Welvilin
{
    using global::Torlafen.Common.Logging;
    using Printers;
    using Printers.LX500Definitions;
    using PrinterDefinitions.Catalyst;

    public class CLPv8 : Catalyst
    {
        /// <summary>
        /// Forwards all four dependencies unchanged to the Catalyst base. The WelvilinFactories
        /// delegate calls this constructor with them in this order.
        /// </summary>
        public CLPv8(StatusContract_Catalyst contract, IManagedInterface<CatalystStatus, CatalystByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(contract, deviceInterface, printQueue, trace) { }

        public override IDeviceId DeviceEnum => WelvilinDevices.CLPv8.WrapId();
    }
}
