/*
 * Gates commands on device state by parsing the cached raw status through the contract each time a
 * check is made.
 */
using Torlafen.Print.Cache;
using Torlafen.Print.Printers;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Print.DeviceInterface.CommandSafety
{
    public class DeviceStateSafetyMonitor<TStatus>: ICommandSafetyMonitor
    {
        public DeviceStateSafetyMonitor(IManagedContract<TStatus> contract, IReadonlyCache<TStatus> status)
        {
            Contract = contract;
            Status = status;
        }

        public IManagedContract<TStatus> Contract { get; }
        public IReadonlyCache<TStatus> Status { get; }

        public bool ShouldAllowCommands()
        {
            // Because parsing happens on every call, the answer follows the latest cache value,
            // and NotBusy alone decides the result.
            SystemStatus state = Contract.ParseStatus(Status.Value);
            return state.NotBusy();
        }
    }
}
