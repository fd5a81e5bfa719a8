/*
 * Declares an internal exception type whose constructors each forward their arguments to the
 * matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Torlafen.Print
{
    internal class JunkSerialNumberException : Exception
    {
        public JunkSerialNumberException()
        {
        }

        public JunkSerialNumberException(string message) : base(message)
        {
        }

        public JunkSerialNumberException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Lets runtime serialization rebuild the exception from stored data by passing both
        /// arguments to the base constructor.
        /// </summary>
        protected JunkSerialNumberException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
