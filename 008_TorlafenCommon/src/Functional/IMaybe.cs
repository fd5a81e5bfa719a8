/*
 * Fold maps a present value with yesFunc and otherwise calls noFallback.
 */
using System;

namespace Torlafen.Common.Functional
{
    public interface IMaybe<T>
    {
        T2 Fold<T2>(Func<T, T2> yesFunc, Func<T2> noFallback);
    }
}
