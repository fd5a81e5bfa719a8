/*
 * Exception for the case where every candidate serial number is already taken; it offers the
 * standard parameterless, message and inner-exception constructors and adds no state of its own.
 */
using System;

namespace Torlafen.Print
{
    /// <summary>
    /// An error that is thrown when a request to create a serial number is made, but there are no remaining unique serial numbers available.
    /// </summary>
    public class NoUniqueSerialNumbersException : Exception
    {
        public NoUniqueSerialNumbersException(string message)
            : base(message)
        {
        }

        public NoUniqueSerialNumbersException()
        {
        }

        public NoUniqueSerialNumbersException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
