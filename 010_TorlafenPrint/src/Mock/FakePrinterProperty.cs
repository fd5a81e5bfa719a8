/*
 * Holds a printer property value in memory. SetValueAsync always stores the given value and
 * reports success, ignoring ignoreValueEquals, and ToString prints the value or the word null.
 */
namespace Torlafen.Print.Mock;

using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Printers;

public class FakePrinterProperty<T> : IPrinterProperty<T>
{
    public FakePrinterProperty()
    {
        this.Value = default!;
    }

    public FakePrinterProperty(T initialValue)
    {
        this.Value = initialValue;
    }

    public string Name { get; set; } = default!;

    public T Value { get; set; }

    /// <summary>
    /// A new NullTracer is made on every read.
    /// </summary>
    public ITrace Trace => new NullTracer();

    public override string ToString()
    {
        return this.Value?.ToString() ?? "null";
    }

    public Task<bool> SetValueAsync(T value, bool ignoreValueEquals = false)
    {
        this.Value = value;
        return Task.FromResult(true);
    }

    public object WithValidation(Func<object, bool> value) => throw new NotSupportedException();
}
