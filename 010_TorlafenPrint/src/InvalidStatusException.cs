/*
 * Declares an internal exception type for invalid status. Its three constructors pass their
 * arguments straight to Exception.
 */
using System;

namespace Torlafen.Print
{
    internal class InvalidStatusException : Exception
    {
        public InvalidStatusException()
        {
        }

        public InvalidStatusException(string message) : base(message)
        {
        }

        public InvalidStatusException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
