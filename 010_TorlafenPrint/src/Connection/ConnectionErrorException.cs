/*
 * Exception type for connection failures; UsbFileStream.ReadBytesAsync wraps any read error in it
 * and keeps the original as the inner exception.
 */
using System;

namespace Torlafen.Print.Connection {
public class ConnectionErrorException : Exception {
  public ConnectionErrorException() {}

  public ConnectionErrorException(string message) : base(message) {}

  public ConnectionErrorException(string message, Exception innerException) : base(message, innerException) {}
}
}
