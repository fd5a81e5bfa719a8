/*
 * Base for printers whose status is read as bytes. UpdateStatusCache reads status through the
 * connection with a ByteStatusParser, optionally given a validation function, and stores each
 * successful parse in a StateCache that GetCachedStatus returns. Typed byte commands are sent
 * through the same connection, and they are refused while CanSendCommands is false unless the
 * force variant is used.
 */
namespace Torlafen.Print.Printers
{
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;

    using Torlafen.Print.Connection;
    using Torlafen.Print.PrinterDefinitions;

    public abstract class CachedStatePrinter<TStatus, TByteCommand> : TorlafenPrinter, ISendByteCommand<TByteCommand>
        where TStatus : struct
        where TByteCommand : IPrinterCommand
    {
        protected internal CachedStatePrinter(IConnectToDevice connection, PrintQueueInstance printQueue, TraceSource traceSource)
            : base(connection, printQueue, traceSource)
        {
            this.CachedStatus = new StateCache<TStatus>();
            this.StatusUpdater = new ByteStatusParser<TStatus>(this.Trace);
        }

        protected internal CachedStatePrinter(
            IConnectToDevice connection,
            PrintQueueInstance printQueue,
            TraceSource traceSource,
            Func<byte[], Common.Logging.ITrace, bool> statusValidation)
                : base(connection, printQueue, traceSource)
        {
            this.CachedStatus = new StateCache<TStatus>();
            // The validation function is passed to the parser together with the trace, and it
            // receives the raw status bytes.
            this.StatusUpdater = new ByteStatusParser<TStatus>(this.Trace, statusValidation);
        }

        private ByteStatusParser<TStatus> StatusUpdater { get; }

        protected StateCache<TStatus> CachedStatus { get; }

        public TStatus GetCachedStatus() => this.CachedStatus.Value;

        protected override async Task<bool> UpdateStatusCache()
        {
            var status = await this.StatusUpdater.GetAndParseStatusAsync(this.Connection).ConfigureAwait(false);
            // A failed read or parse returns false and leaves the cache untouched, so
            // GetCachedStatus keeps returning the last stored status.
            if (!status.HasValue) return false;

            this.CachedStatus.Update(status.Value);
            return true;
        }

        public async Task<bool> SendByteCommandAsync(TByteCommand command)
        {
            if (!this.CanSendCommands)
            {
                this.Trace.Warning("Printer unavailable. Cannot send command");
                return false;
            }

            // Once the gate passes, the connection's own success flag is returned unchanged.
            return await this.Connection.SendCommandBytesAsync(command.GetBytes()).ConfigureAwait(false);
        }

        public async Task<bool> ForceSendByteCommandAsync(TByteCommand command)
        {
            // This sends without the CanSendCommands check and without logging a refusal.
            return await this.Connection.SendCommandBytesAsync(command.GetBytes()).ConfigureAwait(false);
        }
    }
}
