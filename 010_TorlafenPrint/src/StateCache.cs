using System;
using System.Collections.Generic;

namespace Torlafen.Print
{
    /// <summary>
    /// Used to cache an object that's state will be checked regularly.
    /// The object is automatically updated if the value is different from the cached value.
    /// </summary>
    /// <typeparam name="T">The object being cached.</typeparam>
    public class StateCache<T>
    {
        #region Constructors

        /// <summary>
        /// Constructs a new CachedState of the provided type.
        /// </summary>
        public StateCache() { Value = default(T); }

        /// <summary>
        /// Constructs a new CachedState with the provided initial value.
        /// </summary>
        public StateCache(T initialValue) { Value = initialValue; }

        #endregion

        #region Properties

        /// <summary>
        /// The timestamp the <see cref="Value"/> was last confirmed.
        /// </summary>
        public DateTime TimeStamp { get; private set; }

        /// <summary>
        /// The cached value.
        /// </summary>
        public T Value { get; private set; }

        #endregion

        /// <summary>
        /// Sets the value and updates the timestamp if the new value is different from the cached value.
        /// </summary>
        /// <param name="value">The new value to replace with the <see cref="Value"/>.</param>
        internal void Update(T value)
        {
            TimeStamp = DateTime.Now;
            if (!EqualityComparer<T>.Default.Equals(Value, value))
            {
                Value = value;
            }
        }

        /// <summary>
        /// Implicit StateCache to T conversion. 
        /// </summary>
        public static implicit operator T(StateCache<T> cache) => cache.Value;
    }
}
