namespace Torlafen.Print.Modules
{
    using Torlafen.Common.Logging;
    using Torlafen.Print.Connection.Commands;
    using Torlafen.Print.Printers;

    public class VirtualButtons<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IVirtualButtons
        where TStatus : struct
        where TCommand : PrinterDefinitions.IPrinterCommand
    {
        /// <summary>
        /// Creates a new device instance.
        /// </summary>
        /// <param name="commands">Provider detailing abilities of the printer with regards to remote buttons.</param>
        /// <param name="printer">The printer instance.</param>
        /// <param name="trace">For debug purposes.</param>
        public VirtualButtons(IVirtualButtonContract<TCommand> commands, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            this.Contract = commands;
        }

        /// <summary>
        /// Returns the contract that describes how to interact with the printer.
        /// </summary>
        private IVirtualButtonContract<TCommand> Contract { get; }

        public bool Feed()
        {
            return this.Printer.ForceSendByteCommandAsync(this.Contract.FeedButtonCommand()).Result;
        }

        public bool TogglePause()
        {
            return this.Printer.ForceSendByteCommandAsync(this.Contract.PauseButtonCommand()).Result;
        }

        public bool Unload()
        {
            return this.Printer.ForceSendByteCommandAsync(this.Contract.UnloadButtonCommand()).Result;
        }
    }
}
