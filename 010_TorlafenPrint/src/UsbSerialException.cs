/*
 * Declares an internal exception type with the three common Exception constructors, each
 * forwarding its arguments unchanged.
 */
using System;

namespace Torlafen.Print
{
    internal class UsbSerialException : Exception
    {
        public UsbSerialException()
        {
        }

        public UsbSerialException(string message) : base(message)
        {
        }

        public UsbSerialException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
