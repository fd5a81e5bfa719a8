/*
 * Reports the printer's USB serial number from status and changes it by sending a command through
 * the printer object rather than a plain connection, so the change is awaited asynchronously.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
    public class UsbSerialNumber : IUsbSerialNumber
    {
        internal UsbSerialNumber(IUsbSerialStatus status,
                                 IUsbSerialCommands commands,
                                 TorlafenPrinter printer)
        {
            Status = status;
            Printer = printer;
            Commands = commands;
        }

        private IUsbSerialCommands Commands { get; }

        private TorlafenPrinter Printer { get; }

        private IUsbSerialStatus Status { get; }

        #region USBSerialNumber

        public String StatusValue => Status.UsbSerialNumber;

        /// <summary>
        /// A null request throws when Value is read. The result is whatever SendCommandAsync
        /// reports for the built command.
        /// </summary>
        public async Task<Boolean> SetUsbSerialNumberAsync(SetUsbSerialNumberRequest request)
        {
            return await Printer.SendCommandAsync(Commands.SetUsbSerialNumber(request.Value)).ConfigureAwait(false);
        }

        #endregion
    }
}
