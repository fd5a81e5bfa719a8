/*
 * Saves or restores factory defaults by sending one byte command, built by the injected contract,
 * through the managed printer interface. Each method logs and then returns the send task
 * unawaited, so the bool result comes from SafeSendByteCommandAsync and nothing is cached here.
 */
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
    public class FactoryDefaultsModule<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IFactoryDefaults
        where TCommand : IPrinterCommand
    {
        public FactoryDefaultsModule(IManagedInterface<TStatus, TCommand> printer, IFactoryDefaultsContract<TCommand> contract, ITrace trace)
            : base(printer, trace)
        {
            Contract = contract;
        }

        public IFactoryDefaultsContract<TCommand> Contract { get; }

        public Task<bool> SaveFactoryDefaultsAsync()
        {
            Trace.Info("Saving factory defaults.");
            return Printer.SafeSendByteCommandAsync(Contract.SetFactoryDefaultCommand());
        }

        public Task<bool> RestoreFactoryDefaultsAsync()
        {
            Trace.Info("Restoring factory defaults.");
            return Printer.SafeSendByteCommandAsync(Contract.ResetFactoryDefaultCommand());
        }
    }
}
