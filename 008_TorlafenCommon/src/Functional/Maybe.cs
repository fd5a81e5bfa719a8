/*
 * Represents an optional value as a readonly struct with a presence flag. No is the default
 * struct, and Yes wraps a value. Apply, Bind, Map, Fold and their async forms call the given
 * function only when a value is present. Otherwise they return No, a completed task or the
 * fallback result. Equality and hashing combine the flag and the value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Torlafen.Common.Functional
{
    public readonly struct Maybe<T> : IMaybe<T>, IEquatable<Maybe<T>>
    {
        /// <summary>
        /// Equals default(Maybe&lt;T&gt;), because both have IsYes false and a default Value.
        /// </summary>
        public static Maybe<T> No { get; } = new Maybe<T>();
        private Maybe(T value, Boolean isYes)
        {
            Value = value;
            IsYes = isYes;
        }

        public Boolean IsYes { get; }
        private T Value { get; }

        public static Maybe<T> Yes(T value)
        {
            return new Maybe<T>(value, true);
        }

        public void Apply(Action<T> action)
        {
            if (IsYes)
            {
                action(Value);
            }
        }

        public Task ApplyAsync(Func<T, Task> action)
        {
            if (IsYes)
            {
                return action(Value);
            }
            else
            {
                // Returns an already completed task when there is no value.
                return Task.Delay(0);
            }
        }

        public Maybe<T2> Bind<T2>(Func<T, Maybe<T2>> func)
        {
            if (IsYes)
            {
                return func(Value);
            }
            else
            {
                return Maybe<T2>.No;
            }
        }

        public Task<Maybe<T2>> BindAsync<T2>(Func<T, Task<Maybe<T2>>> func)
        {
            if (IsYes)
            {
                return func(Value);
            }
            else
            {
                return Task.FromResult(Maybe<T2>.No);
            }
        }

        /// <summary>
        /// noFallback runs only when there is no value, so the fallback is computed lazily.
        /// </summary>
        public T2 Fold<T2>(
            Func<T, T2> yesFunc,
            Func<T2> noFallback
        )
        {
            if (IsYes)
            {
                return yesFunc(Value);
            }
            else
            {
                return noFallback();
            }
        }

        public Task<T2> FoldAsync<T2>(
            Func<T, Task<T2>> yesFunc,
            Func<T2> noFallback
        )
        {
            if (IsYes)
            {
                return yesFunc(Value);
            }
            else
            {
                // The fallback runs synchronously and its result is wrapped in a completed task.
                return Task.FromResult(noFallback());
            }
        }

        public Maybe<T2> Map<T2>(Func<T, T2> func)
        {
            if (IsYes)
            {
                // A null result is still wrapped as Yes, and Yes(null) is not equal to No.
                return Maybe<T2>.Yes(func(Value));
            }
            else
            {
                return Maybe<T2>.No;
            }
        }

        public override bool Equals(object obj)
        {
            // Two No values are always equal, since both hold default(T).
            return obj is Maybe<T> maybe &&
                   IsYes == maybe.IsYes &&
                   EqualityComparer<T>.Default.Equals(Value, maybe.Value);
        }

        public override int GetHashCode()
        {
            var hashCode = -33584470;
            hashCode = hashCode * -1521134295 + IsYes.GetHashCode();
            // The default comparer handles a null Value, so a No or Yes(null) can be hashed.
            hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(Value);
            return hashCode;
        }

        bool IEquatable<Maybe<T>>.Equals(Maybe<T> other)
        {
            // The explicit interface method passes a boxed copy to Equals(object), so both paths
            // use the same rule.
            return Equals((object)other);
        }
    }
}
