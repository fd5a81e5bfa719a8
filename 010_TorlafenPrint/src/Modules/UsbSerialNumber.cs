/*
 * Exposes the printer's USB serial number as a property that reads a string from cached status
 * through the contract and writes it back as a three-byte command.
 */
namespace Torlafen.Print.Modules
{
    using Torlafen.Common.Logging;
    using Torlafen.Print.PrinterDefinitions;
    using Torlafen.Print.Printers;

    public class UsbSerialNumber<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IUsbSerialNumber
        where TCommand : IPrinterCommand
    {
        public UsbSerialNumber(IUsbSerialContract<TStatus, TCommand> contract, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            this.Contract = contract;
        }

        /// <summary>
        /// Returns the contract that describes how to interact with the printer.
        /// </summary>
        public IUsbSerialContract<TStatus, TCommand> Contract { get; }

        /// <summary>
        /// Each of the three characters is cast to a byte, keeping its low eight bits, so "A1Z" is
        /// sent as 0x41, 0x31 and 0x5A; validation accepts only strings of exactly three
        /// characters.
        /// </summary>
        public IPrinterProperty<string> StatusValue => this.CreateProperty(
            "USB Serial Number",
            status => this.Contract.GetUsbSerialNumber(status),
            value => this.Contract.SetUsbSerialNumber((byte) value[0], (byte) value[1], (byte) value[2])).WithValidation(
            value => value.Length == 3);
    }
}
