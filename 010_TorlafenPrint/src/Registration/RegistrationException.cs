/*
 * Defines the exception raised when server-side product registration fails, with the three usual
 * exception constructors.
 */
using System;

namespace Torlafen.Print.Registration
{
    // An exception that indicates that something went wrong with the server side registration process.
    public class RegistrationException : Exception
    {
        public RegistrationException()
        {

        }

        public RegistrationException(string message) : base(message)
        {

        }

        /// <summary>
        /// Keeps the underlying failure as the inner exception.
        /// </summary>
        public RegistrationException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
