/*
 * Keeps a printer setting whose value is known only from what this program last sent. Value reads
 * a StateCache, and SetValueAsync turns a requested value into a byte command through the supplied
 * factory, sends it through the printer, and writes the value into the cache only when the send
 * returns true. A failed or throwing send leaves the cached value as it was.
 */
namespace Torlafen.Print
{
    using System;
    using System.Threading.Tasks;

    using Common.Logging;

    using Torlafen.Print.Cache;
    using Torlafen.Print.Printers;
    using Torlafen.Print.PrinterDefinitions;

    public class LocallyTrackedProperty<TByteCommand, T> : IPrinterProperty<T>
        where TByteCommand : IPrinterCommand
    {
        public LocallyTrackedProperty(string name, StateCache<T> cachedValue, ISendByteCommand<TByteCommand> printer, Func<T, TByteCommand> getCommand, ITrace trace)
        {
            this.Name = name;
            this.CachedValue = cachedValue;
            this.Printer = printer;
            this.GetCommand = getCommand;
            this.Trace = trace;
        }

        public string Name { get; }
        public ITrace Trace { get; }

        public T Value => this.CachedValue.Value;

        private StateCache<T> CachedValue { get; }
        private Func<T, TByteCommand> GetCommand { get; }
        private ISendByteCommand<TByteCommand> Printer { get; }

        public async Task<bool> SetValueAsync(T value, bool ignoreValueEquals = false)
        {
            try
            {
                var currentValue = this.Value;
                var logString = $"[Name: {this.Name}] [ToSet: {value}] [Current: {currentValue}]";

                // object.Equals treats two nulls as equal. A matching value is only logged, and
                // the command is still sent.
                if (object.Equals(currentValue, value))
                {
                    this.Trace.Info("Setting mutation requested and locally tracked value is already set. Sending anyways." + logString);
                }

                this.Trace.Verbose("Getting command for locally tracked printer property. " + logString);

                var command = this.GetCommand(value);

                this.Trace.Info("Sending command for locally tracked printer property." + logString);
                if (await this.Printer.SendByteCommandAsync(command).ConfigureAwait(false))
                {
                    this.Trace.Verbose("Command sent successfully. Updating locally tracked value." + logString);
                    // The cache changes only after the send reports success. Updating it earlier
                    // would leave the cache showing a value the printer never received when the
                    // send returns false.
                    this.CachedValue.Update(value);
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Exceptions from the command factory or the send end here. They are logged as a
                // warning and returned as false, so callers see only a boolean.
                this.Trace.Warning(ExceptionMessage.Handled(e, $"Could not set value for locally tracked printer setting. [Name: {this.Name}] [ToSet: {value}]"));
                return false;
            }
        }

        public override string ToString() => $"Locally Tracked Property [Value: {this.Value}]";
    }
}
