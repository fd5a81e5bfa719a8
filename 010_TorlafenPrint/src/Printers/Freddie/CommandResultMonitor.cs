using System;
using System.Threading.Tasks;

namespace Torlafen.Print.Printers.Freddie
{
    /// <summary>
    /// The result of a sent move command and the check that tells whether the move has completed.
    /// </summary>
    public class CommandResultMonitor
    {
        public CommandResultMonitor(bool wasSent, IDevice device, Func<bool> isComplete)
        {
            WasSent = wasSent;
            Device = device;
            IsCompleteCheck = isComplete;
        }

        public IDevice Device { get; }
        public bool IsComplete => IsCompleteCheck();
        public bool WasSent { get; }
        private Func<bool> IsCompleteCheck { get; }
    }

    public static class CommandResultMonitorExtensions
    {
        public static async Task<CommandResultMonitor> MonitorResult(this Task<bool> sendTask, IDevice device, Func<bool> isComplete)
        {
            var wasSent = await sendTask.ConfigureAwait(false);
            return new CommandResultMonitor(wasSent, device, isComplete);
        }
    }
}
