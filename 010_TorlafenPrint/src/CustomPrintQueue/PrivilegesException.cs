/*
 * Defines an exception type with no state of its own; each constructor passes its arguments
 * unchanged to Exception.
 */
using System;

namespace Torlafen.Print.CustomPrintQueue
{
    public class PrivilegesException : Exception
    {
        public PrivilegesException()
        {
        }

        public PrivilegesException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception reachable through InnerException.
        /// </summary>
        public PrivilegesException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
