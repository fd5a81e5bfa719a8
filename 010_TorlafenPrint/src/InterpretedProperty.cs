using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;

namespace Torlafen.Print
{
    /// <summary>
    ///     A delegating implementation backing some bits where
    ///     this provides semantic meaning to a property by converting
    ///     the types using expressions.
    /// </summary>
    /// <typeparam name="TInput">The input set type and where the actual setting is done and
    ///     mapped to the lower level information.</typeparam>
    /// <typeparam name="TOutput">The output transformation type.</typeparam><inheritdoc />
    /// <seealso cref="IPrinterProperty{T}" />
    public class InterpretedProperty<TInput, TOutput> : IPrinterProperty<TOutput>
    {
        public InterpretedProperty(
            IPrinterProperty<TInput> inputProperty,
            Func<TInput, TOutput> convertTo,
            Func<TOutput, TInput> convertFrom)
        {
            InputProperty = inputProperty;
            ConvertTo = convertTo;
            ConvertFrom = convertFrom;
            this.Trace = inputProperty.Trace;
        }

        /// <summary>
        ///     The lower level property the semantic representation utilizes.
        /// </summary>
        /// <value>
        ///     The input property.
        /// </value>
        public IPrinterProperty<TInput> InputProperty { get; }

        public Func<TInput, TOutput> ConvertTo { get; }
        public Func<TOutput, TInput> ConvertFrom { get; }

        /// <inheritdoc />
        public string Name => InputProperty.Name;

        /// <inheritdoc />
        public TOutput Value => ConvertTo(InputProperty.Value);

        public ITrace Trace { get; }

        /// <inheritdoc />
        /// <exception cref="System.ArgumentException">
        ///     Will check if IsSettable is false.
        ///     Will check if Value is null.
        /// </exception>
        public Task<bool> SetValueAsync(TOutput value, bool ignoreValueEquals = false)
        {
            return InputProperty.SetValueAsync(ConvertFrom(value), ignoreValueEquals);
        }
    }
}
