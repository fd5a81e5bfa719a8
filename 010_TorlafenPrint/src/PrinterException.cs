/*
 * A plain exception type for printer failures with the standard constructors, including the
 * protected one that lets serialization rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace Torlafen.Print
{
    public class PrinterException : Exception
    {
        public PrinterException()
        {
        }

        public PrinterException(string? message) : base(message)
        {
        }

        public PrinterException(string? message, Exception? innerException) : base(message, innerException)
        {
        }

        protected PrinterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
