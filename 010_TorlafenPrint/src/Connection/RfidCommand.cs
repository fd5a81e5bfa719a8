/*
 * Builds a length-prefixed byte frame from RFID message text by appending CR LF, turning each char
 * into one byte and putting one length byte in front.
 */
using System;
using System.Linq;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Connection {
  public static class RfidCommand {
    public static ByteSequence GetMessageBytes(string rfidMessage) {
      if (rfidMessage == null) throw new ArgumentNullException(nameof(rfidMessage));

      rfidMessage += "\r\n"; // add terminator
      byte[] messageBytes = rfidMessage.ToCharArray().Select(c => (byte) c).ToArray();
      // Example: "AB" becomes "AB\r\n" of length 4, giving a prefix byte of 5 followed by 4
      // message bytes; Convert.ToByte throws OverflowException when length plus one exceeds 255.
      return new ByteSequence(Array.Empty<byte>())
        .Append(Convert.ToByte(rfidMessage.Length + 1))
        .Append(messageBytes);
    }
  }
}
