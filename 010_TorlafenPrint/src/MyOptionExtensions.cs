using System;
using Optional;
using Optional.Unsafe;
using Torlafen.Common.Functional;

namespace Torlafen.Print
{
    /// <summary>
    ///     Provides extension methods for converting and transforming option types.
    /// </summary>
    public static class MyOptionExtensions
    {
        #region Utility

        #region Option

        public static Option<T> FlatMapNone<T>(this Option<T> option, Func<Option<T>> func)
        {
            return option.Match(some => some.Some(), func);
        }

        /// <summary>
        ///     Converts an IMaybe to an option
        /// </summary>
        public static Option<T> ToOption<T>(this IMaybe<T> maybe)
        {
            return maybe.Fold(value => value.Some(), () => Option.None<T>());
        }

        /// <summary>
        ///     Converts an Either to an option
        /// </summary>
        public static Option<T1, T2> ToOption<T1, T2>(this Either<T1, T2> maybe)
        {
            return maybe.Fold(Option.Some<T1, T2>, Option.None<T1, T2>);
        }

        /// <summary>
        ///     Swaps the value and the exceptional value of an option
        /// </summary>
        public static Option<T2, T1> Flip<T1, T2>(this Option<T1, T2> option)
        {
            return option.Match(Option.None<T2, T1>, Option.Some<T2, T1>);
        }

        #endregion

        #endregion
    }
}
