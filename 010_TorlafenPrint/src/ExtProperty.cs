/*
 * Provides IPrinterProperty<T> implementations that read and change one printer setting.
 * PrinterProperty gets its value from the printer's cached status through a selector. It changes
 * the value by building a byte command and sending it through SafeSendByteCommandAsync.
 * LocallyTrackedProperty sends the same way but keeps the value in its own StateCache.
 * ValidatedProperty and MinimumVersionProperty wrap another property, pass reads straight through,
 * and only gate SetValueAsync before delegating to the wrapped one. The extension methods build
 * those wrappers so that checks can be chained onto any property.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Print.Cache;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
namespace Torlafen.Print
{
    public class PrinterProperty<TStatus, TByteCommand, T> : IPrinterProperty<T>
    {
        public PrinterProperty(string name, IManagedInterface<TStatus, TByteCommand> printer, Func<TStatus, T> getValue, Func<T, TByteCommand> getCommand, Common.Logging.ITrace trace)
        {
            this.Name = name;
            this.Printer = printer;
            this.GetValue = getValue;
            this.GetCommand = getCommand;
            this.Trace = trace;
        }

        public bool IgnoreValueEquals { get; set; }
        
        public string Name { get; }

        public Common.Logging.ITrace Trace { get; }

        /// <summary>
        /// Recomputed on every read by fetching the cached status and applying the selector.
        /// Nothing is stored here, so the value follows whatever the cache holds at that moment.
        /// </summary>
        public T Value => GetValue(Printer.GetCachedStatus());

        private Func<T, TByteCommand> GetCommand { get; }
        private Func<TStatus, T> GetValue { get; }

        private IManagedInterface<TStatus, TByteCommand> Printer { get; }

        public async Task<bool> SetValueAsync(T value, bool ignoreValueEquals = false)
        {
            try
            {
                var currentValue = Value;
                var logString = string.Format("[Name: {0}] [ToSet: {1}] [Current: {2}]", Name, value, currentValue);
                // object.Equals also treats two nulls as equal. Example: with current 3, requested
                // 3 and ignoreValueEquals false, the method returns true and sends no command.
                // With ignoreValueEquals true, the command is still built and sent.
                if (object.Equals(currentValue, value))
                {
                    Trace.Info("Setting mutation requested but target value is already set." + logString);
                    if (!ignoreValueEquals) return true;
                }
                Trace.Verbose("Getting command for printer property." + logString);
                var command = GetCommand(value);
                Trace.Info("Sending command for printer property." + logString);
                // The send's own boolean is returned unchanged. This class keeps no copy of the
                // new value, so Value only changes once the printer's cached status does.
                return await Printer.SafeSendByteCommandAsync(command).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Any exception from reading the current value, building the command or sending it
                // ends here, so callers see false instead of an exception.
                Trace.Warning(Common.Logging.ExceptionMessage.Handled(e, string.Format("Could not set value for printer setting. [Name: {0}] [ToSet: {1}]", Name, value)));
                return false;
            }
        }

        public override string ToString()
        {
            return string.Format("Printer Property [Value: {0}]", Value);
        }
    }

    public class ValidatedProperty<T> : IPrinterProperty<T>
    {
        public ValidatedProperty(IPrinterProperty<T> root, Func<T, bool> validation)
        {
            // Only the validation delegate is null-checked; the wrapped property is stored as
            // given.
            this.Validation = validation ?? throw new ArgumentNullException("validation");
            this.Root = root;
        }

        public string Name => Root.Name;

        public Common.Logging.ITrace Trace => Root.Trace;

        public T Value => Root.Value;

        private IPrinterProperty<T> Root { get; }
        private Func<T, bool> Validation { get; }

        public override string ToString()
        {
            return string.Format("Validated Property [Value: {0}]", Value);
        }

        public async Task<bool> SetValueAsync(T value, bool ignoreValueEquals = false)
        {
            // A rejected value never reaches the wrapped property, so no command is sent. The
            // check and its log run outside any try, so an exception from the validation delegate
            // propagates to the caller.
            if (!Validation(value))
            {
                Trace.Warning(string.Format("Printer setting failed validation. [Name: {0}] [ToSet: {1}] [Current: {2}]", Root.Name, value, Value));
                return false;
            }
            return await Root.SetValueAsync(value, ignoreValueEquals).ConfigureAwait(false);
        }
    }

    public class MinimumVersionProperty<T> : IPrinterProperty<T>
    {
        public MinimumVersionProperty(IPrinterProperty<T> root, Func<Version> getCurrentVersion, Version minimumVersion)
        {
            Root = root;
            GetCurrentVersion = getCurrentVersion;
            MinimumVersion = minimumVersion;
        }

        /// <summary>
        /// Evaluated on each access by calling the delegate, so a firmware change is seen without
        /// rebuilding the wrapper. Version compares component by component as numbers: current 1.2
        /// against minimum 1.10 compares 2 with 10, so the setting counts as not implemented.
        /// </summary>
        public bool IsImplemented => GetCurrentVersion() >= MinimumVersion;
        public Version MinimumVersion { get; }

        public Common.Logging.ITrace Trace => Root.Trace;

        public string Name => Root.Name;

        public T Value => Root.Value;

        private Func<Version> GetCurrentVersion { get; }
        private IPrinterProperty<T> Root { get; }

        public override string ToString()
        {
            return string.Format("Minimum Version Property [Value: {0}] [MinVersion: {1}]", Value, MinimumVersion);
        }

        public async Task<bool> SetValueAsync(T value, bool ignoreValueEquals = false)
        {
            // Only writes are gated. Value and Name still pass through to the wrapped property on
            // old firmware.
            if (!IsImplemented)
            {
                Trace.Error(string.Format("Attempted to get setting value but firmware is too old. [Name: {0}] [MinimumVersion: {1}] [CurrentVersion: {2}]", Name, MinimumVersion, GetCurrentVersion()));
                return false;
            }
            return await Root.SetValueAsync(value, ignoreValueEquals).ConfigureAwait(false);
        }
    }

    public class LocallyTrackedProperty<TStatus, TByteCommand, T> : IPrinterProperty<T>
        where TByteCommand : IPrinterCommand
    {
        public LocallyTrackedProperty(string name, StateCache<T> cachedValue, IManagedInterface<TStatus, TByteCommand> printer, Func<T,TByteCommand> getCommand, Common.Logging.ITrace trace)
        {
            this.Name = name;
            this.CachedValue = cachedValue;
            this.Printer = printer;
            this.GetCommand = getCommand;
            this.Trace = trace;
        }

        public string Name { get; }

        public Common.Logging.ITrace Trace { get; }

        /// <summary>
        /// Read from the local cache, not from printer status. It reports the last value this
        /// object sent successfully, or whatever the cache held before that.
        /// </summary>
        public T Value => CachedValue.Value;

        private StateCache<T> CachedValue { get; }

        private Func<T,TByteCommand> GetCommand { get; }

        private IManagedInterface<TStatus, TByteCommand> Printer { get; }

        public async Task<bool> SetValueAsync(T value, bool ignoreValueEquals = false)
        {
            try
            {
                var currentValue = Value;
                var logString = string.Format("[Name: {0}] [ToSet: {1}] [Current: {2}]", Name, value, currentValue);
                // Unlike PrinterProperty, an equal value does not stop the send, and the
                // ignoreValueEquals argument is not consulted.
                if (object.Equals(currentValue, value))
                    Trace.Info("Setting mutation requested and locally tracked value is already set. Sending anyways." + logString);

                Trace.Verbose("Getting command for locally tracked printer property. " + logString);
                var command = GetCommand(value);
                Trace.Info("Sending command for locally tracked printer property." + logString);
                var isResponseValid = await Printer.SafeSendByteCommandAsync(command).ConfigureAwait(false);
                if (isResponseValid)
                {
                    Trace.Verbose("Command sent successfully. Updating locally tracked value." + logString);
                    // The cache is updated only after the printer accepts the command. A false
                    // result or an exception leaves the tracked value as it was.
                    CachedValue.Update(value);
                    return true;
                }
                return false;
            }
            catch(Exception e)
            {
                Trace.Warning(Common.Logging.ExceptionMessage.Handled(e, string.Format("Could not set value for locally tracked printer setting. [Name: {0}] [ToSet: {1}]", Name, value)));
                return false;
            }
        }

        public override string ToString()
        {
            return string.Format("Locally Tracked Property [Value: {0}]", Value);
        }
    }

   

    public static class PrinterPropertyExtensions
    {
        /// <summary>
        /// Wrappers can be chained, and the outermost one checks first. For example,
        /// root.WithValidation(v).WithMinimumVersion(f, min) rejects the value on old firmware
        /// before the validation delegate is ever called.
        /// </summary>
        public static MinimumVersionProperty<T> WithMinimumVersion<T>(this IPrinterProperty<T> root, Func<Version> getCurrentVersion, Version minimumVersion)
        {
            return new MinimumVersionProperty<T>(root, getCurrentVersion, minimumVersion);
        }
        public static ValidatedProperty<T> WithValidation<T>(this IPrinterProperty<T> root, Func<T, Boolean> validation)
        {
            return new ValidatedProperty<T>(root, validation);
        }
    }
}
