/*
 * Wraps a fixed value with a validity flag and a local-time timestamp. Code in the same assembly
 * can call Invalidate, which clears the flag and leaves the timestamp alone, or TouchObject, which
 * updates the timestamp and marks the value valid again.
 */
using System;
using Torlafen.Common;

namespace Torlafen.Print
{
    public class CacheObject<T>
    {
        public CacheObject(T obj)
        {
            Value       = obj;
            TimeStamp   = DateTime.Now;
            IsValid     = true;
        }

        public bool IsValid
        {
            get;
            private set;
        }

        public DateTime TimeStamp
        {
            get;
            private set;
        }

        public T Value
        {
            get;

        } 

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
