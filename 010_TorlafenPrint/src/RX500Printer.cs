using Torlafen.Print.Modules;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.PrinterDefinitions.LX500;
using System;
using System.Threading.Tasks;

namespace Torlafen.Print
{
    public class RX500Printer : LX500Printer, IRX500Printer
    {
        public RX500Printer(RX500Contract contract, Printers.IManagedInterface<LX500Status, LX500ByteCommand> deviceInterface, Printers.PrintQueueMonitor printQueue, Common.Logging.ITrace trace)
            : base(contract, deviceInterface, printQueue, trace)
        {
            RfidModule = new RfidModule(contract, Command, this, Trace);
            InterfaceFirmware = new InterfaceChip<LX500Status, LX500ByteCommand>(contract, DeviceInterface, Trace);
        }
        
        public IInterfaceChip InterfaceFirmware { get; }
        public IRfidModule RfidModule { get; }

        public static bool IsRX(LX500Printer lx500, bool checkIni)
        {
            //There's multiple checks because depending on the mode it is in, some of these checks will fail to detect the RX module
            if (lx500.HasRfid)
                return true;
            if (lx500.CurrentState == SystemStatus.Offline)
            {
                if (lx500.PrintQueue.Behavior == null)
                    return false; //Could be missing driver

                if (checkIni && lx500.PrintQueue.Behavior.GetIniValue("RFID_ENABLED") == "1") //Will not always be available
                    return true;
            }
            return false;
        }

        internal static RX500Printer FromLX500(LX500Printer lx500)
        {
            return new RX500Printer(new RX500Contract(), lx500.DeviceInterface, lx500.PrintQueue, lx500.Trace);
        }
        /// <summary>
        /// Internal only function to send an RFID command and see what the response is.
        /// Normally you cant use it because the printer intercepts it while its reporting errors
        /// But this method lets you force it to send it through
        /// </summary>
        internal async Task<bool> ForceRfidCommandAsync(PrinterDefinitions.IPrinterCommand rfidCommand, Connection.IResponse response, TimeSpan waitTime) //Forcing it to send through
        {
            //This option is currently only available over USB.
            if (!(Connection is Connection.UsbCalviTiapi usb))
                throw new InvalidOperationException("RFID commands are only available over USB");
            Trace.Info("Sending command with response to read Rfid Data");
            var result = await usb.SendCommandWithResponseAsync(rfidCommand, response, Convert.ToInt32(waitTime.TotalMilliseconds)).ConfigureAwait(false);
            return !result.IsYes;
        }


        internal async Task<bool> SendRfidCommandAsync(PrinterDefinitions.IPrinterCommand rfidCommand, Connection.IResponse response, TimeSpan waitTime)
        {
            if (this.HasFirmwareErrors()) //This is done because we dont want the message to try to be sent.
            {
                Trace.Warning("Cannot request RFID data while printer is reporting errors.");
                return false;
            }

            if (!DeviceInterface.CanSendCommands)
            {
                Trace.Warning("Printer is unavailable. Cannot request RFID data");
                return false;
            }
            return await ForceRfidCommandAsync(rfidCommand, response, waitTime).ConfigureAwait(false);
        }

    }
}
