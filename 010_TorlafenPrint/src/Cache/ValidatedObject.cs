/*
 * Wraps a fixed value with a validity flag and the time it was last confirmed; internal callers
 * can invalidate it, and TouchObject revalidates it and refreshes the timestamp.
 */
using System;

namespace Torlafen.Print.Cache
{
    public class ValidatedObject<T>
    {
        public ValidatedObject(T obj)
        {
            Value = obj;
            TimeStamp = DateTime.Now;
            IsValid = true;
        }


        public bool IsValid { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public T Value { get; }

        internal void Invalidate()
        {
            IsValid = false;
        }

        internal void TouchObject()
        {
            TimeStamp = DateTime.Now;
            IsValid = true;
        }
    }
}
