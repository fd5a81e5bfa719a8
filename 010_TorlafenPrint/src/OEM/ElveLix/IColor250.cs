/*
 * Defines the IColor 250 as an LX610 with its own display name and driver files. It keeps the
 * LX610 settings file name for configuration.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.OEM.ElveLix;
using Torlafen.Print.PrinterDefinitions.LX610;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX610Definitions;


namespace Torlafen.Print.OEM
{
    public class IColor250 : LX610
    {
        public IColor250(StatusContractLX610 contract, IManagedInterface<LX610Status, LX610ByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(contract, deviceInterface, printQueue, trace)
        {

        }

        public override IDeviceId DeviceEnum => ElveLixDevices.IColor250.WrapId<ElveLixDevices>();
    }
}
