/*
 * Exception type with the standard constructor set: empty, message, message with inner exception,
 * and the serialization constructor used during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Torlafen.Print.Utilities
{
    internal class RegistryException : Exception
    {
        public RegistryException()
        {
        }

        public RegistryException(string message)
            : base(message)
        {
        }

        public RegistryException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected RegistryException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
