/*
 * Awaits a command's send result and wraps it with the device and a completion check, so callers
 * can then wait on the outcome through CommandResultMonitor.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Utilities
{
    public static class CommandResultExtensions
    {
        public static async Task<CommandResultMonitor>
            MonitorResult<TPrinter>(this Task<bool> commandResult, TPrinter device, Func<bool> verifyComplete)
                where TPrinter : IDevice
        {
            bool result = await commandResult.ConfigureAwait(false);
            return new CommandResultMonitor(result, device, verifyComplete);
        }
    }
}
