/*
 * Presents a device reached through another device as a managed interface of its own. It never
 * reads status by itself: each StatusUpdated from the source is turned into this device's online
 * flag and state, and cached status is projected from the source's cache by the getStatus
 * function. Every send, whether a command, raw bytes, a file or a stream, becomes one source
 * command built by forwardCommand and sent with the matching force or safe method. Connection,
 * monitoring, on-time and send permission come from the source.
 */
namespace Torlafen.Print.Printers {
    using Torlafen.Common.Logging;
    using IConnectToDevice = Torlafen.Print.Connection.IConnectToDevice;
    using Torlafen.Print.DeviceInterface;
    using Torlafen.Print.DeviceInterface.DataViews;
    using Torlafen.Print.PrinterDefinitions;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// The managed interface of a device that sits behind another one (the autoloader of a cassette printer):
    /// its status is projected from the source device's status, and its commands are wrapped in the
    /// source device's forward command.
    /// </summary>
    public class DependentDevice<TSourceStatus, TSourceCommand, TStatus, TCommand> : IManagedInterface<TStatus, TCommand>
        where TSourceCommand : IPrinterCommand
        where TCommand : IPrinterCommand {
        /// <summary>
        /// It subscribes to the source right away, so every later source update drives this object.
        /// Until the first update it stays Offline with IsOnline false.
        /// </summary>
        public DependentDevice(IManagedInterface<TSourceStatus, TSourceCommand> sourceInterface,
            Func<TSourceStatus, TStatus> getStatus,
            Func<IEnumerable<byte>, TSourceCommand> forwardCommand,
            IManagedContract<TStatus> contract,
            ITrace trace) {
            SourceInterface = sourceInterface;
            GetStatus = getStatus;
            ForwardCommand = forwardCommand;
            Contract = contract;
            Trace = trace;
            CurrentState = SystemStatus.Offline;
            SourceInterface.StatusUpdated += SourceInterface_StatusUpdated;
        }

        public IManagedInterface<TSourceStatus, TSourceCommand> SourceInterface { get; }
        public Func<TSourceStatus, TStatus> GetStatus { get; }
        public Func<IEnumerable<byte>, TSourceCommand> ForwardCommand { get; }
        public IManagedContract<TStatus> Contract { get; }
        public ITrace Trace { get; }

        public event EventHandler<bool> OnlineStatusChanged;
        public event EventHandler StatusUpdated;

        public IConnectToDevice Connection => SourceInterface.Connection;
        public IForwardReadData ConnectionMonitor => SourceInterface.ConnectionMonitor;
        public IStatusWriter StatusWriter => SourceInterface.StatusWriter;
        public TimeSpan DeviceOnTime => SourceInterface.DeviceOnTime;
        public bool CanSendCommands => SourceInterface.CanSendCommands;
        public SystemStatus CurrentState { get; private set; }
        public IDevice DeviceDetail { get; private set; }

        /// <summary>
        /// OnlineStatusChanged fires only on a real change, such as false to true, and not when the
        /// same value is set again.
        /// </summary>
        public bool IsOnline {
            get => _isOnline;
            set {
                if (Equals(_isOnline, value)) { return; }
                _isOnline = value;
                OnlineStatusChanged?.Invoke(this, _isOnline);
            }
        }

        private bool _isOnline;

        /// <summary>
        /// DeviceDetail stays null until this is called.
        /// </summary>
        public void UpdateDeviceDetail(IDevice device) {
            DeviceDetail = device;
        }

        /// <summary>
        /// This is recomputed from the source cache on every call, so it is only as fresh as the
        /// source's last status.
        /// </summary>
        public TStatus GetCachedStatus() => GetStatus(SourceInterface.GetCachedStatus());

        /// <summary>
        /// Refreshing means refreshing the source. This object's own state changes only in the
        /// StatusUpdated handler.
        /// </summary>
        public Task<bool> UpdateStatusAsync() => SourceInterface.UpdateStatusAsync();

        private void SourceInterface_StatusUpdated(object sender, EventArgs e) {
            // When the source is offline, this device is offline too, and the projected status is
            // not parsed.
            if (!SourceInterface.IsOnline) {
                IsOnline = false;
                CurrentState = SystemStatus.Offline;
            } else {
                var systemStatus = Contract.ParseStatus(GetCachedStatus());
                // With a power-up button, PowerUpCycle counts as not online, so a device that is
                // still powering up reports Offline. Without a button, the parsed state passes
                // through.
                bool isFalseOnline = Contract.HasPowerupButton && systemStatus == SystemStatus.PowerUpCycle;
                IsOnline = !isFalseOnline;
                CurrentState = IsOnline ? systemStatus : SystemStatus.Offline;
            }
            // This is raised after IsOnline and CurrentState are set, so handlers see the new
            // values. Any OnlineStatusChanged has already fired by then.
            StatusUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only the command's bytes cross over, wrapped by forwardCommand into a single source
        /// command.
        /// </summary>
        public Task<bool> ForceSendByteCommandAsync(TCommand command) =>
            SourceInterface.ForceSendByteCommandAsync(ForwardCommand(command.GetBytes()));

        public Task<bool> SafeSendByteCommandAsync(TCommand command) =>
            SourceInterface.SafeSendByteCommandAsync(ForwardCommand(command.GetBytes()));

        /// <summary>
        /// The raw-byte paths use the same source methods as the typed ones, so both produce the
        /// same forwarded command.
        /// </summary>
        public Task<bool> ForceSendCommandAsync(IEnumerable<byte> command) =>
            SourceInterface.ForceSendByteCommandAsync(ForwardCommand(command));

        public Task<bool> SafeSendCommandAsync(IEnumerable<byte> command) =>
            SourceInterface.SafeSendByteCommandAsync(ForwardCommand(command));

        /// <summary>
        /// The whole file is read into memory before sending, and a read error throws here instead
        /// of giving false.
        /// </summary>
        public Task<bool> ForceSendFileAsync(string path) => ForceSendCommandAsync(File.ReadAllBytes(path));

        public Task<bool> SafeSendFileAsync(string path) => SafeSendCommandAsync(File.ReadAllBytes(path));

        public Task<bool> ForceSendStreamAsync(Stream stream) => ForceSendCommandAsync(ReadAll(stream));

        public Task<bool> SafeSendStreamAsync(Stream stream) => SafeSendCommandAsync(ReadAll(stream));

        /// <summary>
        /// Copies from the stream's current position to its end and leaves the stream open.
        /// </summary>
        private static byte[] ReadAll(Stream stream) {
            using (var memory = new MemoryStream()) {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
