/*
 * Allows commands only while the cached print queue state reports no jobs in the queue.
 */
using Torlafen.Print.Cache;
using Torlafen.Print.CustomPrintQueue;

namespace Torlafen.Print.DeviceInterface.CommandSafety
{
    public class PrintQueueSafetyMonitor : ICommandSafetyMonitor
    {
        public PrintQueueSafetyMonitor(IReadonlyCache<PrintQueueState> status)
        {
            Status = status;
        }

        public IReadonlyCache<PrintQueueState> Status { get; }

        public bool ShouldAllowCommands()
        {
            // A null cache value allows commands, just as an empty queue does.
            return Status.Value is null || Status.Value.IsJobsInQueue == false;
        }
    }
}
