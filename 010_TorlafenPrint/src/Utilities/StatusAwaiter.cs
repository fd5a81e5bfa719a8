/*
 * Extension that builds a StatusAwaiter for a device from a success check and a timeout, letting
 * the generic type be inferred from the printer argument.
 */
using System;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Utilities
{
    public static class StatusAwaiter
    {
        public static StatusAwaiter<TPrinter> CreateAwaiter<TPrinter>(
            this TPrinter printer,
            Func<TPrinter, bool> checkSuccessCallback,
            TimeSpan timeout)
            where TPrinter : IDevice
        {
            return new StatusAwaiter<TPrinter>(printer, checkSuccessCallback, timeout);
        }
    }
}
