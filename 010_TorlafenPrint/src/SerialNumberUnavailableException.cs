/*
 * Exception raised when a requested USB serial number is already held by an online printer; it
 * derives from PrinterException and offers the usual three constructors without adding any state.
 */
using System;

namespace Torlafen.Print
{
    /// <summary>
    /// An error that is thrown when a request is made to change a USB serial number to a value that is already in use.
    /// </summary>
    public class SerialNumberUnavailableException : PrinterException
    {
        public SerialNumberUnavailableException(string message)
            : base(message)
        {
        }

        public SerialNumberUnavailableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SerialNumberUnavailableException()
        {
        }
    }
}
