namespace Torlafen.Print.Modules
{
    using Torlafen.Common.Logging;
    using Torlafen.Print.PrinterDefinitions;
    using Torlafen.Print.Printers;

    /// <summary>
    /// This is intended to be used by any module that wants to obtain an STM32-sourced property
    /// such as the firmware version.
    /// </summary>
    /// <typeparam name="TStatus">The structure holding the status bytes for the printer.</typeparam>
    /// <typeparam name="TCommand">The command format that identifies a valid command sequence.</typeparam>
    public class InterfaceChip<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IInterfaceChip
         where TCommand : IPrinterCommand
    {
        /// <summary>
        /// Creates a new device instance.
        /// </summary>
        /// <param name="status">The status provider used to obtain key information from the chip.</param>
        /// <param name="printer">The printer instance.</param>
        /// <param name="trace">For debug purposes.</param>
        public InterfaceChip(ISTM32Contract<TStatus> status, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            this.Contract = status;
        }

        /// <summary>
        /// Returns the contract that describes how to interact with the printer.
        /// </summary>
        private ISTM32Contract<TStatus> Contract { get; }

        /// <inheritdoc />
        public DatedVersion FirmwareVersion
        {
            get
            {
                var status = this.Printer.GetCachedStatus();
                return DatedVersion.FromBCDValues(this.Contract.STM32Version(status), this.Contract.Stm32FirmwareDate(status));
            }
        }
    }
}
