/*
 * Defines the failure reasons a device connection can report, and the IConnectToDevice contract
 * for sending streams or command bytes and for reading status output of a given size. Write
 * operations return Maybe, which holds a ConnectionIssues on failure. Reads return Either, which
 * holds an issue or the bytes read.
 */
using System.IO;
using System.Threading.Tasks;

using Optional.Async;
using Torlafen.Common.Functional;
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using System.Collections.Generic;

namespace Torlafen.Print.Connection
{
    public enum ConnectionIssues
    {
        ResourceLocked,
        SemaphoreInvalid,
        DeviceNotFound,
        ConnectionNotCreated,
        WriteFailed,
        CommunicationFailed,
        ReadFailed,
        NoDataAvailable,
        InvalidFormat,
        Restarting
    }
    public interface IConnectToDevice
    {
        IDeviceInstance DeviceInstance { get; }
        PortTypes PortType { get; }
        string GetInterfaceName();
        Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream);
        Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size);
        Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes);
    }

    public enum SemaphoreType
    {
        Read,
        Write
    }
}
