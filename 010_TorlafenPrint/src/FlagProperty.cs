using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;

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
    public class FlagProperty<TStatus, TByteCommand, T> : IPrinterProperty<T>
        where TStatus : struct where TByteCommand : IPrinterCommand
    {
        #region Constructors

        public FlagProperty(
            string name,
            IManagedInterface<TStatus, TByteCommand> printer,
            Func<TStatus, T> getValue,
            Func<TStatus, T, TByteCommand> getCommand,
            ITrace trace)
        {
            BackingProperty = new PrinterProperty<TStatus, TByteCommand, T>(
                name,
                printer,
                getValue,
                b => getCommand(printer.GetCachedStatus(), b),
                trace);
        }

        #endregion

        /// <inheritdoc />
        public string Name => BackingProperty.Name;

        public ITrace Trace => BackingProperty.Trace;

        /// <inheritdoc />
        public T Value => BackingProperty.Value;

        private PrinterProperty<TStatus, TByteCommand, T> BackingProperty { get; }

        /// <inheritdoc />
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException">
        ///     Will check if IsSettable is false.
        ///     Will check if Value is null.
        /// </exception>
        /// <exception cref="System.NotSupportedException"></exception>
        public Task<bool> SetValueAsync(T value, bool ignoreValueEquals = false)
        {
            return BackingProperty.SetValueAsync(value, ignoreValueEquals);
        }

        /// <inheritdoc />
        public override string ToString() => $"Flags Property [Value: {Value}]";
    }
}
