/*
 * Exposes the loop-creation flag as a boolean printer property that reads the flag from the status
 * and writes it through the unwinder contract.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
    public class LoopUnwinder<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, ILoopUnwinder
        where TStatus : struct
        where TCommand : IPrinterCommand
    {
        internal LoopUnwinder(ILoopUnwinderFlagStatus<TStatus, TCommand> status, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            Contract = status;
        }

        private ILoopUnwinderFlagStatus<TStatus, TCommand> Contract { get; }

        /// <summary>
        /// A new FlagProperty is built on each access. The write delegate receives the current
        /// status as well as the new value.
        /// </summary>
        public IPrinterProperty<bool> EnableLoopCreation => new FlagProperty<TStatus, TCommand, bool>(
                                        "Enable Loop Creation",
                                        Printer,
                                        status => Contract.EnableLoopCreation(status),
                                        (status, value) => Contract.SetEnableLoopCreation(status, value),
                                        Trace);
    }
}
