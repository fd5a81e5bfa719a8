using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print
{
    /// <summary>
    ///     Implementation of a <see cref="IPrinterProperty{T}"/> that is based
    ///     on a <see cref="IManagedInterface{TStatus,TState}"/>.  While this 
    ///     class still allows for easily taking a value, typically the
    ///     type will be extracted into an interface explicitly representing a 
    ///     property for easier comprehension.  Some request-response code is still
    ///     required for setting values.
    /// </summary>
    /// <typeparam name="TStatus">The type of the printer's status values.</typeparam>
    /// <typeparam name="TByteCommand">The type of the printer's byte commands.</typeparam>
    /// <typeparam name="T">The type of the property's valeu</typeparam>
    /// <seealso cref="IPrinterProperty{T}" />
    public class CompoundProperty<TStatus, TByteCommand, T> : IPrinterProperty<T>
        where TStatus : struct where TByteCommand : IPrinterCommand
    {
        #region Constructors

        public CompoundProperty(
            string name,
            IManagedInterface<TStatus, TByteCommand> printer,
            Func<TStatus, T> getValue,
            Func<T, IEnumerable<TByteCommand>> getCommands,
            ITrace trace)
        {
            Name = name;
            Printer = printer;
            GetValue = getValue;
            GetCommands = getCommands;
            Trace = trace;
        }

        #endregion

        /// <inheritdoc />
        public string Name { get; }

        public ITrace Trace { get; }

        /// <inheritdoc />
        public T Value => GetValue(Printer.GetCachedStatus());

        private Func<T, IEnumerable<TByteCommand>> GetCommands { get; }

        private Func<TStatus, T> GetValue { get; }

        private IManagedInterface<TStatus, TByteCommand> Printer { get; }

        /// <inheritdoc />
        public async Task<bool> SetValueAsync(T value, bool ignoreValueEquals = false)
        {
            try
            {
                var currentValue = Value;
                var logString = $"[Name: {Name}] [ToSet: {value}] [Current: {currentValue}]";
                if (Equals(currentValue, value))
                {
                    Trace.Info($"Setting mutation requested but target value is already set. {logString}");
                    if (ignoreValueEquals)
                        return true;
                }

                Trace.Verbose($"Getting command for printer property.{logString}");
                var commands = GetCommands(value);
                Trace.Info($"Sending command for printer property.{logString}");
                foreach (var command in commands)
                {
                    if (!await Printer.SafeSendByteCommandAsync(command).ConfigureAwait(false))
                    {
                        Trace.Info("Failed to send a command in compound command. Exiting early.");
                        return false;
                    }
                    await Task.Delay(100).ConfigureAwait(false);
                }

                return true;
            }
            catch (Exception e)
            {
                Trace.Warning(ExceptionMessage.Handled(e, $"Could not set value for printer setting. [Name: {Name}] [ToSet: {value}]"));
                return false;
            }
        }

        /// <inheritdoc />
        public override string ToString() => $"Compound Property [Value: {Value}]";
    }
}
