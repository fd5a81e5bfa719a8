/*
 * Holds a command's send result together with a completion check, and builds a status awaiter that
 * polls that check for the device.
 */
using System;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Utilities
{
    public class CommandResultMonitor
    {
        public CommandResultMonitor(bool commandResult, IDevice device, Func<bool> verifyComplete)
        {
            CommandResult = commandResult;
            Device = device;
            VerifyComplete = verifyComplete;
        }

        public bool CommandResult { get; }
        public IDevice Device { get; }
        public Func<bool> VerifyComplete { get; }

        public bool CheckIsComplete()
        {
            // A failed command counts as complete, so the awaiter stops without ever calling
            // VerifyComplete.
            if (!CommandResult) return true;
            return VerifyComplete();
        } 

        public StatusAwaiter<IDevice> GetAwaiter(TimeSpan timeout)
        {
            return Torlafen.Print.Utilities.StatusAwaiter.CreateAwaiter(Device, d => CheckIsComplete(), timeout);
        }
    }
}
