/*
 * Raw transport beneath a printer connection. ReadBytes blocks the caller, and writes of bytes or
 * a Stream report success as a bool.
 */
using System.IO;

namespace Torlafen.Print.Connection {
    public interface IConnectionStrategy
    {
        bool IsConnected { get; }
        byte[] ReadBytes(int numberBytesToRead); // BLOCKING
        bool WriteBytes(byte[] bytes);
        bool WriteStream(Stream stream);
    }
}
