/*
 * Defines the SmartWrite cassette printer as a CassetteEvo with its own display name, driver
 * library and installer file.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.OEM.Sakura;
using Torlafen.Print.PrinterDefinitions.CassetteEvo;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.CassetteEvo;

namespace Torlafen.Print.OEM
{
    public class SmartWrite_CassetteEvo : CassetteEvo
    {
        public SmartWrite_CassetteEvo(StatusContract_CassetteEvo contract, IManagedInterface<CassetteEvoStatus, CassetteEvoByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(contract, deviceInterface, printQueue, trace)
        {

        }

        public override IDeviceId DeviceEnum => SakuraDevices.SmartWriteCassetteEvo.WrapId<SakuraDevices>();
    }
}
