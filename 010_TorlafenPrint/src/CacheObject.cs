using System;

namespace Torlafen.Print
{
    /// <summary>
    /// Stores a value,
    /// And the timestamp of when the status was cached.
    /// </summary>
    /// <typeparam name="T">The type being stored.</typeparam>
    public class CacheObject<T>
    {
        /// <summary>
        /// Constructs a new CachedStatus.
        /// Default timestamp for status will be DateTime.Now.
        /// </summary>
        /// <param name="obj">The object being cached.</param>
        public CacheObject(T obj)
        {
            Value = obj;

            TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// The stored value.
        /// </summary>
        public T Value { get; }
        /// <summary>
        /// When the <see cref="Value"/> was last confirmed to represent the printer.
        /// </summary>
        public DateTime TimeStamp { get; private set; }

        /// <summary>
        /// Updates the <see cref="TimeStamp"/> to indicate it's still valid.
        /// </summary>
        internal void TouchObject()
        {
            TimeStamp = DateTime.Now;
        }

    }
}
