using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Printers;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Torlafen.Print.Modules
{
    public class DeviceInfo : IDeviceInfo
    {
        internal DeviceInfo(FlashPageManager flashPage, IDeviceInfoStatus status, IDeviceInfoCommands commands, TorlafenPrinter printer, ITrace trace)
        {
            FlashPage = flashPage;
            Status = status;
            Command = commands;
            Printer = printer;
            Trace = trace;
        }

        private TorlafenPrinter Printer { get; }

        private IDeviceInfoCommands Command { get; }

        public event EventHandler DescriptionModified;

        public event EventHandler DeviceSerialNumberModified;

        private FlashPageManager FlashPage { get; }

        private IDeviceInfoStatus Status { get; }

        private ITrace Trace { get; }

        public int AmbientTemperature => Status.AmbientTemperature;

        public byte[] ErrorBytes => Status.ErrorBytes;

        public byte ModelNumber => Status.ModelNumber;

        public byte Oem => Status.OEM;

        public char ProductCode => Status.ProductCode;

        public int RecordNumber => Status.RecordNumber;

        public byte[] StatusBytes => Status.GetStatusBytes();

        public int TotalPrints => Convert.ToInt32(Status.TotalPrints);

        /// <inheritdoc />
        public async Task<PrinterDescription> GetDescriptionAsync(bool ignorePrinterErrors = false)
        {
            Trace.Verbose($"Description requested. Requesting flash page. [SkipError: {ignorePrinterErrors}]");
            var data = await FlashPage.TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);
            Trace.Verbose($"Device serial number retrieved from flash page. [Description: {data.Description}]");
            return data.Description;
        }

        public async Task<string> GetDeviceSerialNumber(bool ignorePrinterErrors = false)
        {
            Trace.Verbose($"Device serial number requested. Requesting flash page. [SkipError: {ignorePrinterErrors}]");
            var data = await FlashPage.TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);
            Trace.Verbose("Device serial number retrieved from flash page. [SerialNumber: " + data.DeviceSerialNumber + "]");
            return data.DeviceSerialNumber;
        }

        public StatusDump GetStatusDump() => Status.GetStatusDump();

        public async Task<bool> ResetToFactoryDefaultsAsync()
        {
            var command = Command.ResetFactoryDefaultCommand();
            var printSuccess = await Printer.SendCommandAsync(command);
            return printSuccess;
        }

        /// <summary>
        /// Sets the device description.
        /// If the printer has an error, we will fail to print. If the developer wants,
        /// we can catch that error for them so they can attemp the command without
        /// first checking the printer status.
        /// </summary>
        /// <param name="description">The description to set on the printer.</param>
        /// <param name="ignorePrinterErrors">True if we should attempt to send the command, even in cases where the printer returns an applicable error.</param>
        /// <returns><c>true</c> if the command was send, else <c>false</c>.</returns>
        public async Task<bool> SetDescriptionAsync(PrinterDescription description, bool ignorePrinterErrors = false)
        {
            Trace.Verbose($"Description modification requested. [ToSet: {description}] [SkipError: {ignorePrinterErrors}]");
            var toModify = await FlashPage.TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);
            var newData = toModify.SetDescription(description);
            Trace.Info($"Setting Description through Flash Page. [NewFlashData: {newData}] [OldData: {toModify}]");
            if (await FlashPage.SetFlashPageValues(newData, ignorePrinterErrors).ConfigureAwait(false))
            {
                Trace.Info($"FlashPage set. Description saved. Invoking update event. [Description: {description}]");
                DescriptionModified?.Invoke(this, new EventArgs());
                return true;
            }
            else
            {
                Trace.Warning($"Failed to set the Description through flash page. [Description: {description}]");
                return false;
            }
        }

        /// <summary>
        /// Sets the device serial number.
        /// If the printer has an error, we will fail to print. If the developer wants,
        /// we can catch that error for them so they can attemp the command without
        /// first checking the printer status.
        /// </summary>
        /// <param name="serialNumber">The serial number to set on the printer.</param>
        /// <param name="ignorePrinterErrors">True if we should attempt to send the command, even in cases where the printer returns an applicable error.</param>
        /// <returns><c>true</c> if the command was send, else <c>false</c>.</returns>
        public async Task<bool> SetDeviceSerialNumber(string serialNumber, bool ignorePrinterErrors = false)
        {
            Trace.Verbose($"Device serial number modification requested. [ToSet: {serialNumber}] [SkipError: {ignorePrinterErrors}]");
            var toModify = await FlashPage.TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);
            var newData = toModify.SetDeviceSerialNumber(serialNumber);
            Trace.Info($"Setting Serial Number through Flash Page. [NewFlashData: {newData}] [OldData: {toModify}]");
            if (await FlashPage.SetFlashPageValues(newData, ignorePrinterErrors).ConfigureAwait(false))
            {
                Trace.Info("FlashPage set. Serial Number saved. Invoking update event. [SerialNumber: " + serialNumber + "]");
                DeviceSerialNumberModified?.Invoke(this, new EventArgs());
                return true;
            }
            else
            {
                Trace.Warning("Failed to set the device serial number through flash page. [SerialNumber: " + serialNumber + "]");
                return false;
            }
        }

        public async Task<bool> SetFactoryDefaultsAsync()
        {
            var command = Command.SetFactoryDefaultCommand();
            var printSuccess = await Printer.SendCommandAsync(command);
            return printSuccess;
        }

        public async Task<bool> SetSystemModelOemAsync(byte modelNumber, byte oem, short oemCartridge)
        {
            var command = Command.SystemModelOemCommand(modelNumber, oem, oemCartridge);
            return await Printer.SendCommandAsync(command);
        }

        public void WriteStatusData(TextWriter writer)
        {
            Status.WriteStatusData(writer);
        }
    }
}
