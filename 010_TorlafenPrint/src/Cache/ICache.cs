/*
 * Contracts for a timestamped cached value: readers get Value, TimeStamp and a ValueUpdated event,
 * and ICache adds Update to replace the value.
 */
using System;

namespace Torlafen.Print.Cache
{
    public interface IReadonlyCache<T>
    {
        event EventHandler<T> ValueUpdated;

        DateTime TimeStamp { get; }
        T Value { get; }
    }

    public interface ICache<T> : IReadonlyCache<T>
    {
        void Update(T value);
    }
}
