/*
 * Extends a read-only printer value with a write path. SetValueAsync refuses first when the
 * firmware is too old, then when the optional validator rejects the value; only after both checks
 * does it turn the value into a command through the setter and send it to the printer. Every
 * refusal or failure is logged and returned as false instead of thrown.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;
using System;
using System.Threading.Tasks;

namespace Torlafen.Print
{
    public class PrinterSetting<T> : PrinterValue<T>
    {
        internal PrinterSetting(string name, TorlafenPrinter printer, Func<T> getter, Func<T, IPrinterCommand> setter, ITrace trace)
            : base(name, getter, trace)
        {
            Printer = printer;
            Setter = setter;
        }

        TorlafenPrinter Printer { get; }

        Func<T, IPrinterCommand> Setter { get; }
        Func<T, bool> Validation { get; set; }

        public bool IsValueValid(T value)
        {
            // With no validator registered, every value counts as valid.
            if (Validation is null)
                return true;

            return Validation(value);
        }

        public async Task<bool> SetValueAsync(T value)
        {
            if (!IsImplemented)
            {
                Trace.Error($"Attempted to set printer setting but firmware is old returning false. [Name: {Name}] [ImplementedIn: {ImplementedIn}] [CurrentVersion: {CurrentVersion}]");
                return false;
            }

            if (Validation != null && !Validation(value))
            {

                Trace.Warning($"Printer setting failed validation. [Name: {Name}] [ToSet: {value}] [Current: {Value}]");
                return false;
            }

            // An exception from the setter, from the send, or from the Value getter used in the
            // log text ends up here as false.
            try
            {
                Trace.Verbose($"Getting command for printer setting. [Name: {Name}] [ToSet: {value}] [Current: {Value}]");
                var command = Setter(value);
                Trace.Info($"Sending command for printer setting. [Name: {Name}] [ToSet: {value}] [Current: {Value}]");
                return await Printer.SendCommandAsync(command);
            }
            catch (Exception e)
            {
                Trace.Warning(ExceptionMessage.Handled(e, $"Could not set value for printer setting. [Name: {Name}] [ToSet: {value}] [Current: {Value}]"));
                return false;
            }
        }

        /// <summary>
        /// Replaces any earlier validator, so only the last one added is checked.
        /// </summary>
        internal void AddValidation(Func<T, bool> validate)
        {
            Validation = validate;
        }
    }
}
