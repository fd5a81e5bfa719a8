/*
 * Connects to a USB printer device, found by device instance id through the system-information
 * service, and performs locked writes, status reads and command-then-response exchanges over a
 * device stream. Each operation first resolves the device instance, retrying the lookup if it was
 * not found at construction. It then acquires a named semaphore built from the device's VID, PID
 * and serial number, opens a fresh UsbFileStream, does its I/O and releases the semaphore in a
 * finally block. Failures are reported as ConnectionIssues values rather than exceptions: an
 * Either for the status read and a Maybe for the rest, where No means success. Equality compares
 * device instances or instance ids, so two connections to one device can match whether or not
 * either has found its device.
 */
using Torlafen.Print.PrinterDefinitions;
namespace Torlafen.Print.Connection
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics;
    using System.IO;
    using System.Threading.Tasks;
    using Common.Functional;
    using Common.Logging;
    using PrinterDefinitions;

    /// <summary>
    /// The debugger shows the ToString form "id =&gt; vid&amp;pid/serial" instead of the type name.
    /// </summary>
    [DebuggerDisplay("{ToString()}")]
    public class UsbCalviTiapi : IConnectToDevice
    {
        /// <summary>
        /// Used when the device instance is already known. DeviceInstanceId and RegistryManager
        /// stay null here, and UpdateDeviceInstance never reads them because DeviceInstance is only
        /// assigned while it is null, so it stays set.
        /// </summary>
        public UsbCalviTiapi(UsbDeviceInstance deviceInstance, ITrace trace)
        {
            this.DeviceInstance = deviceInstance ?? throw new ArgumentNullException(nameof(deviceInstance));
            this.Trace = trace;
        }

        /// <summary>
        /// Keeps the id so that a device absent now can be looked up again by UpdateDeviceInstance.
        /// DeviceInstance is null when the collection has no match.
        /// </summary>
        public UsbCalviTiapi(string deviceInstanceId, ISystemInformation registryManager, ITrace trace)
        {
            this.DeviceInstanceId = deviceInstanceId;
            this.RegistryManager = registryManager;
            this.Trace = trace;

            this.DeviceInstance = this.RegistryManager.GetUsbDeviceCollection()
                .GetMatchingDeviceInstance(this.DeviceInstanceId);
        }

        public UsbDeviceInstance DeviceInstance { get; private set; }

        IDeviceInstance IConnectToDevice.DeviceInstance => this.DeviceInstance;

        public PortTypes PortType => PortTypes.USB;

        private string DeviceInstanceId { get; }

        /// <summary>
        /// Pid, Vid and UsbSerialNumber use null-conditional access so ToString still works before
        /// any device was found, printing those parts empty.
        /// </summary>
        private RegistryId? Pid => this.DeviceInstance?.Identifier.Pid;

        private ISystemInformation RegistryManager { get; }

        private ITrace Trace { get; }

        private string UsbSerialNumber => this.DeviceInstance?.UsbSerialNumber;

        private RegistryId? Vid => this.DeviceInstance?.Identifier.Vid;

        public string GetInterfaceName()
        {
            return $"USB: {this.DeviceInstance}";
        }

        /// <summary>
        /// Reads a status reply while holding only the read semaphore, and returns Left with a
        /// reason on any failure instead of throwing.
        /// </summary>
        public async Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size)
        {
            if (!this.UpdateDeviceInstance())
                return Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.DeviceNotFound);

            string readName = this.GetSemaphoreName(this.DeviceInstance, SemaphoreType.Read);
            var readSemaphore = await readName.AcquireSemaphoreAsync(this.Trace).ConfigureAwait(false);

            // The lambda runs only once the semaphore was acquired, and a failed acquisition
            // passes through as the Left result. The finally inside releases the semaphore on
            // every path that did acquire it.
            return await readSemaphore.BindAsync(async s =>
            {
                try
                {
                    using (var connection = UsbFileStream.CreateDeviceStream(this.DeviceInstance, this.Trace))
                    {
                        if (connection == null)
                        {
                            return Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ConnectionNotCreated);
                        }

                        // Asks for 50 bytes more than the caller's size, so a size of 100 reads up
                        // to 150 bytes.
                        var bytes = await connection.ReadBytesAsync(size + 50).ConfigureAwait(false);

                        return Either<ConnectionIssues, byte[]>.Right(bytes);
                    }
                }
                catch (Exception e)
                {
                    this.Trace.Warning(ExceptionMessage.Handled(e, "Exception encountered reading bytes for status output."));
                    return Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ReadFailed);
                }
                finally
                {
                    s.Release();
                }
            })
            .ConfigureAwait(false);
        }

        /// <summary>
        /// Copies a whole stream to the device under the write semaphore. The result carries an
        /// issue only on failure.
        /// </summary>
        public async Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream)
        {
            if (!this.UpdateDeviceInstance())
                return Maybe<ConnectionIssues>.Yes(ConnectionIssues.DeviceNotFound);

            string writeName = this.GetSemaphoreName(this.DeviceInstance, SemaphoreType.Write);
            var writeSemaphore = await writeName.AcquireSemaphoreAsync(this.Trace).ConfigureAwait(false);

            // Returning here skips the try block, so the finally never releases a semaphore that
            // was not acquired.
            if (writeSemaphore.IsLeft)
                return writeSemaphore.GetLeft();

            try
            {
                using (var connection = UsbFileStream.CreateDeviceStream(this.DeviceInstance, this.Trace))
                {
                    if (connection == null)
                    {
                        return Maybe<ConnectionIssues>.Yes(ConnectionIssues.ConnectionNotCreated);
                    }

                    if (!await connection.WriteStreamAsync(stream).ConfigureAwait(false))
                    {
                        return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
                    }

                    return Maybe<ConnectionIssues>.No; // All good!
                }
            }
            catch (Exception e)
            {
                this.Trace.Warning(ExceptionMessage.Handled(e, "Exception encountered sending byte stream."));
                return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
            }
            finally
            {
                // ApplyRight releases only a successfully acquired semaphore, and a failed
                // acquisition has already returned by this point.
                writeSemaphore.ApplyRight(r => r.Release());
            }
        }

        public async Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
        {
            if (!this.UpdateDeviceInstance())
                return Maybe<ConnectionIssues>.Yes(ConnectionIssues.DeviceNotFound);

            string writeName = this.GetSemaphoreName(this.DeviceInstance, SemaphoreType.Write);
            var writeSemaphore = await writeName.AcquireSemaphoreAsync(this.Trace).ConfigureAwait(false);

            if (writeSemaphore.IsLeft)
                return writeSemaphore.GetLeft();

            try
            {
                using (var connection = UsbFileStream.CreateDeviceStream(this.DeviceInstance, this.Trace))
                {
                    if (connection == null)
                    {
                        return Maybe<ConnectionIssues>.Yes(ConnectionIssues.ConnectionNotCreated);
                    }

                    // The bytes sequence is enumerated twice: once for this hex log line and again
                    // by ToArray for the write.
                    this.Trace.Info("Connection is online. Writing bytes to USB port. [Bytes: " + bytes.Select(b => b.ToString("x2")).AggregateString());
                    if (!await connection.WriteBytesAsync(bytes.ToArray()).ConfigureAwait(false))
                    {
                        return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
                    }

                    return Maybe<ConnectionIssues>.No; // All good!
                }
            }
            catch (Exception e)
            {
                this.Trace.Warning(ExceptionMessage.Handled(e, "Exception encountered while sending bytes."));
                return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
            }
            finally
            {
                writeSemaphore.ApplyRight(r => r.Release());
            }
        }

        /// <summary>
        /// Writes a command and polls for its reply while holding both the read and write
        /// semaphores for the whole exchange. The read semaphore is taken first and released last.
        /// </summary>
        public async Task<Maybe<ConnectionIssues>> SendCommandWithResponseAsync(
            IPrinterCommand command,
            IResponse response,
            int millisecondWait)
        {
            if (!this.UpdateDeviceInstance())
                return Maybe<ConnectionIssues>.Yes(ConnectionIssues.DeviceNotFound);

            string readName = this.GetSemaphoreName(this.DeviceInstance, SemaphoreType.Read);
            var readSemaphore = await readName.AcquireSemaphoreAsync(this.Trace).ConfigureAwait(false);

            if (readSemaphore.IsLeft)
                return readSemaphore.GetLeft();

            try
            {
                string writeName = this.GetSemaphoreName(this.DeviceInstance, SemaphoreType.Write);
                // This is acquired inside the outer try, so if it fails, the outer finally still
                // releases the read semaphore. The nested finally blocks release the two
                // semaphores in reverse order of acquisition.
                var writeSemaphore = await writeName.AcquireSemaphoreAsync(this.Trace).ConfigureAwait(false);

                if (writeSemaphore.IsLeft)
                    return writeSemaphore.GetLeft();

                try
                {
                    using (var connection = UsbFileStream.CreateDeviceStream(this.DeviceInstance, this.Trace))
                    {
                        if (connection == null)
                        {
                            return Maybe<ConnectionIssues>.Yes(ConnectionIssues.ConnectionNotCreated);
                        }

                        if (!await connection.WriteBytesAsync(command.GetBytes()).ConfigureAwait(false))
                        {
                            return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
                        }

                        // The loop body runs three times, since 3, 2 and 1 pass the post-decrement
                        // check and 0 does not. Each pass waits millisecondWait first, so a reply
                        // that never arrives costs about three waits before CommunicationFailed is
                        // returned.
                        int retries = 3;
                        byte[] bytesRead = null;

                        while (retries-- > 0)
                        {
                            await Task.Delay(millisecondWait).ConfigureAwait(false);

                            // An exception from one read is logged and the next attempt proceeds.
                            // A null read also falls through to the next attempt.
                            try
                            {
                                bytesRead = await connection.ReadBytesAsync(response.ResponseLength).ConfigureAwait(false);

                                this.Trace.Verbose(DataMessage.FromBytes(bytesRead, "Bytes Received while polling command response"));
                                if (bytesRead != null)
                                {
                                    // Only a non-null read is handed to the response, and its
                                    // length is not checked against ResponseLength here.
                                    response.StoreData(bytesRead);
                                    this.Trace.Verbose("Response get successful.");
                                    return Maybe<ConnectionIssues>.No; // IT works!
                                }
                            }
                            catch (Exception e)
                            {
                                this.Trace.Warning(ExceptionMessage.Handled(e, "Exception reading bytes for command response. Ignoring."));
                            }
                        }

                        // bytesRead holds the last attempt's result, which is null after a null
                        // read or an exception, so the length prints empty in that case.
                        this.Trace.Error($"Response read failed. BytesRead: {bytesRead?.Length}");
                        return Maybe<ConnectionIssues>.Yes(ConnectionIssues.CommunicationFailed);
                    }
                }
                finally
                {
                    writeSemaphore.ApplyRight(r => r.Release());
                }
            }
            finally
            {
                readSemaphore.ApplyRight(r => r.Release());
            }
        }

        /// <summary>
        /// Looks the device up once. When it is found, the connection is built around the instance.
        /// Otherwise the id-based constructor repeats the lookup and keeps the id for later
        /// retries.
        /// </summary>
        internal static UsbCalviTiapi FromPortInfo(UsbDevicePortInfo portInfo, ISystemInformation registryManager, ITrace trace)
        {
            UsbDeviceInstance usbDeviceInstance = registryManager.GetUsbDeviceCollection().GetMatchingDeviceInstance(
                portInfo.DeviceInstanceId);

            if (usbDeviceInstance == null)
            {
                return new UsbCalviTiapi(portInfo.DeviceInstanceId, registryManager, trace);
            }
            else
            {
                return new UsbCalviTiapi(usbDeviceInstance, trace);
            }
        }

        /// <summary>
        /// Builds a unique semaphore name for a particular USB device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="semType">The operation type.</param>
        /// <returns>A unique semaphore name.</returns>
        private string GetSemaphoreName(UsbDeviceInstance device, SemaphoreType semType)
        {
            // Vid, Pid and serial are joined with no separators. The read name is this base and
            // the write name adds ".Write", so each device has two distinct semaphore names.
            string semaphoreName = $"Torlafen.Print.UsbAccess.{device.Identifier.Vid}{device.Identifier.Pid}{device.UsbSerialNumber}";

            if (semType == SemaphoreType.Write)
                semaphoreName += ".Write";

            return semaphoreName;
        }

        /// <summary>
        /// Resolves a missing device instance lazily before each operation. Once an instance is
        /// found it is kept, so later calls skip the lookup, even if the device has since been
        /// removed.
        /// </summary>
        private bool UpdateDeviceInstance()
        {
            if (this.DeviceInstance == null)
            {
                this.DeviceInstance = this.RegistryManager.GetUsbDeviceCollection()
                    .GetMatchingDeviceInstance(this.DeviceInstanceId);
            }

            if (this.DeviceInstance == null)
            {
                this.Trace.Verbose($"No device instance found for connection. [Connection: {this}]");
                return false;
            }

            return true;
        }

        #region Equality and Hashing

        /// <summary>
        /// Covers three cases. With neither instance known, the ids are compared. With only one
        /// known, that instance is matched against the other connection's id. With both known, the
        /// instances themselves decide.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as UsbCalviTiapi;

            if (other == null)
                return false;

            if (this.DeviceInstance == null && other.DeviceInstance == null)
            {
                return this.DeviceInstanceId == other.DeviceInstanceId;
            }

            if (this.DeviceInstance == null && other.DeviceInstance != null)
            {
                return other.DeviceInstance.CompareDeviceInstanceId(this.DeviceInstanceId);
            }

            if (other.DeviceInstance == null && this.DeviceInstance != null)
            {
                return this.DeviceInstance.CompareDeviceInstanceId(other.DeviceInstanceId);
            }

            return object.Equals(this.DeviceInstance, other.DeviceInstance);
        }

        public override int GetHashCode()
        {
            // Equals matches a device instance against an instance id, which share no field, so
            // every connection has the same hash.
            return -1209808939;
        }

        public override string ToString()
        {
            // Uses the stored id, which is null for connections built from an instance, so those
            // print as " => vid&pid/serial".
            return $"{this.DeviceInstanceId} => {this.Vid}&{this.Pid}/{this.UsbSerialNumber}";
        }

        #endregion
    }
}
