using System.Threading.Tasks;
using Torlafen.Common.Logging;

namespace Torlafen.Print
{
    /// <summary>
    /// Defines each property in a printer lazy loads when first referenced.
    /// value and use it, the logic here will populate the cached value on first use.
    ///
    /// Subsequent accesses to Value will automatically use the cached value unless
    /// it has been flagged dirty, invalidated or it was set with a different value.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IPrinterProperty<T>
    {
        string Name { get; }

        ITrace Trace { get; }

        /// <summary>
        /// Gets a cached value.
        /// </summary>
        T Value { get; }

        /// <summary>
        /// Sets the new value on the printer, if ignoreValueEquals is true, it will
        /// always set the value even if it's the same value.
        ///
        /// Some values require the printer to do things, in this case we always set
        /// the same value again.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="ignoreValueEquals"></param>
        /// <returns></returns>
        Task<bool> SetValueAsync(T value, bool ignoreValueEquals = false);
    }
}
