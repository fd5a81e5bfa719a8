/*
 * Defines the iColor 200 as an LX910 with its own display name and driver files. It keeps the
 * LX910 settings file name, so configuration follows the base model.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.OEM.ElveLix;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX910Definitions;

namespace Torlafen.Print.OEM
{
    public class IColor200 : LX910
    {
        public IColor200(StatusContractLX910 contract, IManagedInterface<LX910Status, LX910ByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(contract, deviceInterface, printQueue, trace)
        {

        }

        public override IDeviceId DeviceEnum => ElveLixDevices.IColor200.WrapId<ElveLixDevices>();
    }
}
