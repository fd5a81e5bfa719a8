using System;
using System.Threading.Tasks;
using Torlafen.Print.Modules;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX500Definitions;
using System.Diagnostics;

namespace Torlafen.Print
{
    /// <summary>
    /// A printer implementation of <see cref="RX500"/> contract.
    /// </summary>
    public class RX500 : LX500, IRX500Printer
    {
        /// <summary>
        /// Creates a new printer object for the RX500 from the <see cref="IConnectToDevice"/> and printer name.
        /// </summary>
        /// <param name="strategy">Connection to the printer.</param>
        /// <param name="printer">Printer name.</param>
        /// <param name="traceSource">The tracer to use for internal events.</param>
        public RX500(IConnectToDevice strategy, PrintQueueInstance printer, TraceSource traceSource) : base(strategy, printer, traceSource)
        {
            var contract = new RX500Contract();
            RfidModule = new RfidModule(contract,Command, this, Trace);
            InterfaceFirmware = new InterfaceChip<LX500Status, LX500ByteCommand>(contract, StatusConnection, Trace);
        }

        /// <summary>
        /// Gets the Interface Firmware module.
        /// </summary>
        public IInterfaceChip InterfaceFirmware { get; }

        /// <summary>
        /// The RFID module for communicating with any installed rfid hardware.
        /// </summary>
        public IRfidModule RfidModule { get; }

        /// <summary>
        /// Sends a Rfid Command with a blocking response. The printer is reported as busy until the response is parsed.
        /// This method blocks the printer. No other commands including reading the status can be sent until the command completes or timesout.
        /// </summary>
        /// <param name="rfidCommand"><see cref="IPrinterCommand"/></param>
        /// <param name="response"><see cref="IResponse"/></param>
        /// <param name="waitTime">Duration for which this method will block the call stack.</param>
        internal async Task<bool> ForceRfidCommandAsync(IPrinterCommand rfidCommand, IResponse response, TimeSpan waitTime)
        {
            if (!(Connection is UsbCalviTiapi usb)) throw new InvalidOperationException("RFID commands are only available over USB");

            Trace.Info("Sending command with response to read Rfid Data");
            return await usb.SendCommandWithResponseAsync(rfidCommand, response, Convert.ToInt32(waitTime.TotalMilliseconds), false, false).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends a Rfid Command with a blocking response. The printer is reported as busy until the response is parsed.
        /// This method blocks the printer. No other commands including reading the status can be sent until the command completes or timesout.
        /// </summary>
        /// <param name="rfidCommand"><see cref="IPrinterCommand"/></param>
        /// <param name="response"><see cref="IResponse"/></param>
        /// <param name="waitTime">Duration for which this method will block the call stack.</param>
        internal async Task<bool> SendRfidCommandAsync(IPrinterCommand rfidCommand, IResponse response, TimeSpan waitTime)
        {
            if (this.HasFirmwareErrors())
            {
                Trace.Warning("Cannot request RFID data while printer is reporting errors.");
                return false;
            }
            if (!StatusConnection.CanSendCommands)
            {
                Trace.Warning("Printer is unavailable. Cannot request RFID data");
                return false;
            }
            return await ForceRfidCommandAsync(rfidCommand, response, waitTime).ConfigureAwait(false);
        }
    }
}
