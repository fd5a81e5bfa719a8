/*
 * Manages one serial port connection to a device: it opens the port lazily on demand and reports
 * failures as values instead of exceptions. Every read and send first calls TryOpenPort. That
 * method reuses an open port, refuses to reopen within three seconds of ClosePort, and checks that
 * the port name is currently listed; otherwise it builds a new SerialPortStream at the configured
 * baud rate. PortSyncObject guards the creation and teardown of ManagedPort. OpenAttempts and
 * IsConnected keep open-failure and disappearance messages from repeating on every poll. Outgoing
 * data is written in chunks no larger than the port's write buffer.
 */
using System.IO;
using Torlafen.Common.Functional;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using RJCP.IO.Ports;
using RJCP.IO.Ports.Serial;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Torlafen.Print.Connections;

public class ComPortApi : IConnectToDevice
{
    /// <summary>
    /// Counts failed opens since the last success, close or port disappearance, so that only the
    /// first failure is logged at Info.
    /// </summary>
    int OpenAttempts { get; set; } = 0;
    object PortSyncObject { get; } = new();

    public ComPortApi(ComPortInstance instance, ITrace trace, ComSettings? connectionSettings = null)
    {
        Instance = instance;
        Trace = trace;
        // Defaults to 115200 baud when no settings are given.
        ConnectionSettings = connectionSettings ?? new ComSettings(115200);
    }

    public ComSettings ConnectionSettings { get; private set; }

    public IDeviceInstance DeviceInstance => Instance;

    public ComPortInstance Instance { get; }

    public bool IsConnected { get; set; }

    public SerialPortStream? ManagedPort { get; private set; }

    public string PortName => Instance.PortName;

    public PortTypes PortType => PortTypes.SerialPort;
    public ITrace Trace { get; }

    /// <summary>
    /// ClosePort sets this, and TryOpenPort clears it once three seconds have passed; while it is
    /// set and unexpired, TryOpenPort refuses to open.
    /// </summary>
    DateTime? RecentlyClosedStartTime { get; set; }

    public void ClosePort()
    {
        // With no port there is nothing to close, so the grace timestamp is not set and
        // IsConnected keeps its value.
        if (ManagedPort is null) return;
        Trace.Info("Closing Port. [PortName: " + PortName + "]");
        // The lock keeps TryOpenPort from creating or testing ManagedPort while the port is being
        // torn down and nulled.
        lock (PortSyncObject)
        {
            if (ManagedPort.IsOpen)
            {
                ManagedPort.Close();
            }
            if (!ManagedPort.IsDisposed)
            {
                ManagedPort.Dispose();
            }
            ManagedPort = null;
        }
        OpenAttempts = 0;
        RecentlyClosedStartTime = DateTime.Now;
        IsConnected = false;
    }

    public void Dispose()
    {
        Trace.Info("Disposing of port connection. [Port: " + PortName + "]");
        ClosePort();
    }

    /// <summary>
    /// Two connections are equal when their ComPortInstance values are equal; GetHashCode uses the
    /// same field so the two stay consistent.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is ComPortApi api &&
               EqualityComparer<ComPortInstance>.Default.Equals(Instance, api.Instance);
    }

    public override int GetHashCode()
    {
        return 1572474754 + EqualityComparer<ComPortInstance>.Default.GetHashCode(Instance);
    }

    public string GetInterfaceName() => Instance.PortName;

    /// <summary>
    /// Returns the bytes that are buffered right now, without waiting. An empty buffer gives
    /// Left(NoDataAvailable), a port that cannot be opened or a throwing read gives Left with an
    /// issue, and otherwise Right carries all buffered bytes.
    /// </summary>
    public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size)
    {
        if (!TryOpenPort())
        {
            return Task.FromResult(Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ConnectionNotCreated));
        }

        try
        {
            if (ManagedPort.BytesToRead == 0)

            {
                return Task.FromResult(Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.NoDataAvailable));

            }

            Trace.Verbose($"Data received on port. [PortName: {PortName}] [BytesToRead: {ManagedPort.BytesToRead}]");

            // The array is sized from BytesToRead at this moment; bytes that arrive later are left
            // for the next call.
            var bytes = new byte[ManagedPort.BytesToRead];
            ManagedPort.Read(bytes, 0, bytes.Length);
            return Task.FromResult(Either<ConnectionIssues, byte[]>.Right(bytes));
        }
        catch (Exception ex)
        {
            Trace.Error(ExceptionMessage.Handled(ex, "Exception encountered reading bytes from com port. [Port: " + PortName + "]"));
            return Task.FromResult(Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ReadFailed));
        }
    }

    /// <summary>
    /// Maybe.No signals success, and Yes carries the issue that stopped the send.
    /// </summary>
    public Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream)
    {
        if (!TryOpenPort())
        {
            return Task.FromResult(Maybe<ConnectionIssues>.Yes(ConnectionIssues.ConnectionNotCreated));
        }

        try
        {
            var bufferSize = ManagedPort.WriteBufferSize;
            var totalBytesSent = 0;

            // Disposing the reader also disposes the caller's stream. The ASCII encoding only
            // affects character reads, so ReadBytes passes the bytes through unchanged.
            using var reader = new BinaryReader(stream, new ASCIIEncoding());

            // ReadBytes returns fewer bytes at the end and an empty array at end of stream, which
            // ends the loop. For example, 10000 bytes with a 4096-byte buffer go out as 4096, 4096
            // and 1808.
            var bytes = reader.ReadBytes(bufferSize);
            while (bytes.Length != 0)
            {
                totalBytesSent += bytes.Length;
                Trace.Verbose($"Sending {bytes.Length} byte chunk to {ManagedPort.PortName}.");
                ManagedPort.Write(bytes, 0, bytes.Length);
                bytes = reader.ReadBytes(bufferSize);
            }
            Trace.Info($"Sent {totalBytesSent} bytes from stream. [PortName: {ManagedPort.PortName}]");

            return Task.FromResult(Maybe<ConnectionIssues>.No);
        }
        catch (Exception ex)
        {
            Trace.Error(ExceptionMessage.Handled(ex, "Failed to write bytes to port. [PortName: " + PortName + "]"));
            return Task.FromResult(Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed));
        }
    }

    public async Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
    {
        if (!TryOpenPort())
        {
            return Maybe<ConnectionIssues>.Yes(ConnectionIssues.ConnectionNotCreated);
        }
        var byteArray = bytes.ToArray();
        try
        {
            int bufferSize = ManagedPort.WriteBufferSize;
            
            for (var i = 0; i < byteArray.Length; i += bufferSize)
            {
                // The last chunk takes whatever remains: 5000 bytes with a 4096-byte buffer are
                // written as 4096 at offset 0, then 904 at offset 4096.
                int writeSize = Math.Min(byteArray.Length - i, bufferSize);
                Trace.Verbose($"Sending {writeSize} byte chunk to {ManagedPort.PortName}.");
                ManagedPort.Write(byteArray, i, writeSize);
            }
            Trace.Info($"Sent bytes to Serial Port. [NumberOfBytes: {byteArray.Length}] [PortName: {ManagedPort.PortName}]");

            // Success is reported only after a 100 ms pause following the last write.
            await Task.Delay(TimeSpan.FromSeconds(0.1))
                .ConfigureAwait(false);
            return Maybe<ConnectionIssues>.No;
        }
        catch (Exception ex)
        {
            Trace.Error(ExceptionMessage.Handled(ex, "Failed to write bytes to port. [PortName: " + PortName + "]"));
            return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
        }
    }
    public override string ToString()
    {
        return Instance.ToString();
    }

    /// <summary>
    /// Returns true only when ManagedPort is open after the call. Every failure path returns false
    /// instead of throwing, and IsConnected is updated to match.
    /// </summary>
    public bool TryOpenPort()
    {
        lock (PortSyncObject)
        {
            if (ManagedPort is not null && ManagedPort.IsOpen)
            {
                IsConnected = true;
                return true;
            }

            if (RecentlyClosedStartTime.HasValue)
            {
                var recentlyClosedGracePeriod = TimeSpan.FromSeconds(3);
                // Example: if the port closed at time t, a call at t+1 s returns false, while a
                // call at t+4 s logs, clears the timestamp and goes on to open.
                if (DateTime.Now - RecentlyClosedStartTime.Value < recentlyClosedGracePeriod)
                {
                    return false;
                }

                Trace.Info($"Recently Closed grace period ({recentlyClosedGracePeriod.TotalSeconds:n0} sec) has passed. Attempting to open port. [PortName: {PortName}]");
                RecentlyClosedStartTime = null;
            }

            // A port missing from the system's list of names is not tried; the message is logged
            // once, when a port that was connected disappears.
            if (!SerialPort.GetPortNames().Contains(PortName))
            {
                if (IsConnected)
                {
                    Trace.Info("Serial Port connection is no longer available. [Name: " + PortName + "]");
                    OpenAttempts = 0;
                    IsConnected = false;
                }
                return false;
            }

            try
            {
                // This is logged only on the first attempt after a disconnect, so repeated polling
                // stays quiet.
                if (!IsConnected && OpenAttempts == 0)
                {
                    Trace.Info($"Serial Port connection is now available. Opening. [PortName: {PortName}] [BaudRate: {ConnectionSettings.BaudRate}]");
                }
                var nativeSerial = new WinNativeSerial()
                {
                    PortName = PortName,
                    BaudRate = ConnectionSettings.BaudRate,
                };

                // Windows specific setting that is required or the library does not
                // work correctly.  Do not remove this setting.
                nativeSerial.Settings.WriteTotalTimeoutConstant = 0;

                if (ManagedPort is not null && !ManagedPort.IsDisposed)
                {
                    ManagedPort.Dispose();
                }
                ManagedPort = new SerialPortStream(nativeSerial);
                ManagedPort.OpenDirect();
                Trace.Info($"Serial port is now connected. [PortName: {PortName}] [Attempts: {OpenAttempts}]");
                OpenAttempts = 0;
                IsConnected = true;
                return true;
            }
            catch
            {
                // The post-increment means the test sees the old count, so only the first of a run
                // of failures is logged.
                if (OpenAttempts++ == 0)
                {
                    Trace.Info("Serial port connection could not opened. [PortName: " + PortName + "]");
                }
                IsConnected = false;
                return false;
            }
        }
    }

    /// <summary>
    /// Closing first makes the next TryOpenPort build a new port at the new baud rate, once the
    /// three-second grace period has passed.
    /// </summary>
    public void UpdateSetting(ComSettings settings)
    {
        ClosePort();
        ConnectionSettings = settings;
    }
}
