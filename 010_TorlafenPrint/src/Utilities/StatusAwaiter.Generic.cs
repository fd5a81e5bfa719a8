/*
 * Lets code await a device condition directly: awaiting the object starts a loop that refreshes
 * status, tests the callback and waits 100 ms between tries.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Utilities
{
    /// <summary>
    /// Awaitable that refreshes the printer status until the check passes or the timeout ends;
    /// the result tells whether the check passed.
    /// </summary>
    public class StatusAwaiter<TPrinter>
        where TPrinter : IDevice
    {
        public StatusAwaiter(TPrinter printer, Func<TPrinter, bool> checkSuccessCallback, TimeSpan timeout)
        {
            Printer = printer;
            CheckSuccessCallback = checkSuccessCallback;
            Timeout = timeout;
        }

        public TPrinter Printer { get; }
        public Func<TPrinter, bool> CheckSuccessCallback { get; }
        public TimeSpan Timeout { get; }

        /// <summary>
        /// Every await starts a new wait with a fresh deadline.
        /// </summary>
        public TaskAwaiter<bool> GetAwaiter() => WaitAsync().GetAwaiter();

        private async Task<bool> WaitAsync()
        {
            // Status is refreshed and checked at least once, even with a zero or negative timeout,
            // because the deadline is only tested after the first pass.
            var end = DateTime.Now + Timeout;
            do
            {
                await Printer.UpdateStatusAsync().ConfigureAwait(false);
                if (CheckSuccessCallback(Printer)) return true;
                await Task.Delay(100).ConfigureAwait(false);
            } while (DateTime.Now < end);
            return false;
        }
    }
}
