/*
 * Holds the latest value of some state and raises ValueUpdated when it changes, and the implicit
 * conversion lets a cache stand wherever its value is expected.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Print.Cache {

    public class StateCache<T> : ICache<T>, IReadonlyCache<T> {
        public StateCache(bool checkEquals = true) {
            Value = default(T);
            CheckEquals = checkEquals;
            HasValue = false;
        }

        public StateCache(T initialValue, bool checkEquals = true) {
            Value = initialValue;
            CheckEquals = checkEquals;
            HasValue = true;
        }

        public event EventHandler<T> ValueUpdated;

        public DateTime TimeStamp { get; private set; }
        public T Value { get; private set; }
        public bool HasValue { get; private set; }
        public bool CheckEquals { get; }


        public static implicit operator T(StateCache<T> cache) => cache.Value;

        public void Update(T value) {
            TimeStamp = DateTime.Now;
            // TimeStamp moves on every call, but the value and event only change on a real change;
            // for example, Update(5) twice on a checking cache fires once, and the second call
            // just records the time.
            if(!CheckEquals || !HasValue || !EqualityComparer<T>.Default.Equals(Value, value)) {
                Value = value;
                HasValue = true;
                ValueUpdated?.Invoke(this, Value);
            }
        }
    }
}
