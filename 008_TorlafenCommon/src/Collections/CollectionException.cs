/*
 * Exception that carries a message together with the inner exception it wraps.
 */
using System;

namespace Torlafen.Common.Collections
{
    public class CollectionException : Exception
    {
        public CollectionException(string message, Exception innerException) : base(message, innerException) { }
    }
}
