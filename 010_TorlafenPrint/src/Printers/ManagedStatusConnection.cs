/*
 * Tracks a printer's online state and SystemStatus from cached status values, and sends bytes,
 * files and streams over a connection. The connection monitor's received data goes to the status
 * processor, while cache updates are parsed by the contract into CurrentState and IsOnline; both
 * this path and a disconnect raise StatusUpdated. Safe send methods first require every safety
 * monitor to allow commands, while Force methods send unconditionally.
 */
namespace Torlafen.Print.Printers {
    using Torlafen.Common.Functional;
    using Torlafen.Common.Logging;
    using Torlafen.Print.Cache;
    using Torlafen.Print.Connection;
    using Torlafen.Print.DeviceInterface;
    using Torlafen.Print.DeviceInterface.CommandSafety;
    using Torlafen.Print.DeviceInterface.DataViews;
    using Torlafen.Print.DeviceInterface.StatusCache;
    using Torlafen.Print.PrinterDefinitions;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    public class ManagedStatusConnection<TStatus, TByteCommand> : IManagedInterface<TStatus, TByteCommand>
        where TByteCommand : IPrinterCommand {
        public ManagedStatusConnection(IConnectToDevice connection,
            IForwardReadData connectionMonitor,
            IManagedContract<TStatus> contract,
            ITrace trace,
            IReadonlyCache<TStatus> cachedStatus,
            IReadOnlyList<ICommandSafetyMonitor> safetyMonitors,
            IStatusProcessor statusProcessor,
            IStatusWriter statusWriter) {
            Connection = connection;
            Contract = contract;
            Trace = trace;
            CurrentState = SystemStatus.Offline;
            CachedStatus = cachedStatus;
            StatusWriter = statusWriter;
            ConnectionMonitor = connectionMonitor;
            ConnectionMonitor.OnlineStatusChanged += ConnectionMonitor_IsConnectedChanged;
            ConnectionMonitor.DataReceived += ConnectionMonitor_DataReceived;
            StatusProcessor = statusProcessor;
            SafetyMonitors = safetyMonitors;
            CachedStatus.ValueUpdated += CachedStatus_ValueUpdated;
        }

        public IReadonlyCache<TStatus> CachedStatus { get; }
        public IConnectToDevice Connection { get; }
        public IForwardReadData ConnectionMonitor { get; }
        public IManagedContract<TStatus> Contract { get; }
        public IDevice DeviceDetail { get; private set; }
        public IEnumerable<ICommandSafetyMonitor> SafetyMonitors { get; }
        public IStatusProcessor StatusProcessor { get; }
        public IStatusWriter StatusWriter { get; }
        public ITrace Trace { get; }

        public string GetInterfaceName() => Connection.ToString();

        public void UpdateDeviceDetail(IDevice device) {
            DeviceDetail = device;
        }

        public event EventHandler<bool> OnlineStatusChanged;
        public event EventHandler StatusUpdated;

        public TimeSpan DeviceOnTime => GetDeviceOnTime();
        public bool IsOnline {
            get => _isOnline;
            set {
                // Setting the same value again is ignored, so OnStart and listeners are touched
                // only on a real change.
                if (Equals(_isOnline, value)) { return; }

                _isOnline = value;
                // Going offline clears the start time, and going online sets it only if it is
                // unset, so GetDeviceOnTime measures from the latest transition to online.
                if (!value) {
                    OnStart = null;
                } else if (OnStart == null) {
                    OnStart = DateTime.Now;
                }

                OnlineStatusChanged?.Invoke(this, _isOnline);
            }
        }

        private bool _isOnline;
        private DateTime? OnStart { get; set; }

        public TStatus GetCachedStatus() => CachedStatus.Value;

        /// <summary>
        /// Elapsed local time since going online, or zero while offline; a printer that went online
        /// 300 seconds ago reports 300 seconds.
        /// </summary>
        public TimeSpan GetDeviceOnTime() => OnStart.HasValue ? DateTime.Now - OnStart.Value : TimeSpan.Zero;

        public Task<bool> UpdateStatusAsync() => ConnectionMonitor.UpdateStatusAsync();

        private void CachedStatus_ValueUpdated(object sender, TStatus right) {
            var systemStatus = Contract.ParseStatus(right);
            // A printer with a power-up button that reports PowerUpCycle is treated as offline.
            // HasPowerupButton true with PowerUpCycle gives isFalseOnline true, so IsOnline
            // becomes false and CurrentState Offline; any other result marks it online with the
            // parsed state.
            bool isFalseOnline = Contract.HasPowerupButton && systemStatus == SystemStatus.PowerUpCycle;
            IsOnline = !isFalseOnline;
            // IsOnline must be set before this line, since CurrentState is chosen from it.
            CurrentState = IsOnline ? systemStatus : SystemStatus.Offline;
            StatusUpdated?.Invoke(this, EventArgs.Empty);
        }

        private void ConnectionMonitor_DataReceived(object sender, IReadOnlyList<byte> e) {
            // Raw bytes are only handed on here; CurrentState and IsOnline change in
            // CachedStatus_ValueUpdated, not in this handler.
            StatusProcessor.ProcessStatus(e);
        }

        /// <summary>
        /// Only a disconnect is handled. IsOnline is set false before CurrentState, so
        /// OnlineStatusChanged listeners still see the previous state. A reconnect is ignored here,
        /// so within this class IsOnline turns true only through cache updates.
        /// </summary>
        private void ConnectionMonitor_IsConnectedChanged(object sender, bool e) {
            if (!e) {
                IsOnline = e;
                CurrentState = SystemStatus.Offline;
                StatusUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanSendCommands {
            get {
                // Every monitor must allow commands: the first refusal returns false, and an empty
                // monitor list allows commands.
                foreach (var monitor in SafetyMonitors) {
                    if (!monitor.ShouldAllowCommands())
                        return false;
                }
                return true;
            }
        }

        public SystemStatus CurrentState { get; private set; }

        public async Task<bool> ForceSendByteCommandAsync(TByteCommand command) {
            Maybe<ConnectionIssues> result = await Connection.SendCommandBytesAsync(command.GetBytes()).ConfigureAwait(false);
            // The Maybe holds a ConnectionIssues value on failure, so IsYes means the send failed,
            // and the result is inverted to report success.
            return !result.IsYes;
        }

        public async Task<bool> ForceSendCommandAsync(IEnumerable<byte> command) {
            // Logs the command with each byte formatted as two-digit lowercase hex before sending.
            Trace.Info($"Sending command. [Bytes: {command.Select(b => b.ToString("x2")).AggregateString()}]");

            var result = await Connection.SendCommandBytesAsync(command).ConfigureAwait(false);
            return !result.IsYes;
        }

        public async Task<bool> ForceSendFileAsync(string path) {
            Trace.Info($"Sending File. [Path: {path}] " + $"[Connection: {Connection}]");
            // The file stream stays open until the send finishes and is closed even if the send
            // throws.
            using (var stream = File.OpenRead(path)) {
                return await ForceSendStreamAsync(stream).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns false on any connection issue and logs a warning. The stream is not disposed
        /// here, so the caller keeps ownership of it.
        /// </summary>
        public async Task<bool> ForceSendStreamAsync(Stream stream) {
            Trace.Info($"Sending data stream. [Connection: {Connection}]");
            var result = await Connection.SendByteStreamAsync(stream).ConfigureAwait(false);
            if (result.IsYes) {
                Trace.Warning($"Failed to send data stream. [Connection: {Connection}]");
                return false;
            }
            Trace.Info($"Data stream sent succesfully. [Connection: {Connection}]");
            return true;
        }

        /// <summary>
        /// Checks the safety monitors, then sends the same way as ForceSendByteCommandAsync. A
        /// refusal logs a warning and returns false without sending.
        /// </summary>
        public async Task<bool> SafeSendByteCommandAsync(TByteCommand command) {
            if (!CanSendCommands) {
                Trace.Warning("Printer unavailable. Cannot send command");
                return false;
            }
            Maybe<ConnectionIssues> result = await Connection.SendCommandBytesAsync(command.GetBytes()).ConfigureAwait(false);
            return !result.IsYes;
        }

        public async Task<bool> SafeSendCommandAsync(IEnumerable<byte> command) {
            if (!CanSendCommands) {
                Trace.Warning("Printer is not available to send commands.");
                return false;
            }
            return await ForceSendCommandAsync(command).ConfigureAwait(false);
        }


        public async Task<bool> SafeSendFileAsync(string path) {
            if (!CanSendCommands) {
                Trace.Warning("Printer is not available. Cannot send file.");
                return false;
            }
            return await ForceSendFileAsync(path).ConfigureAwait(false);
        }

        public async Task<bool> SafeSendStreamAsync(Stream stream) {
            if (!CanSendCommands) {
                Trace.Error("Printer is unavailable. Cannot send data stream.");
                return false;
            }
            return await ForceSendStreamAsync(stream).ConfigureAwait(false);
        }
    }
}
