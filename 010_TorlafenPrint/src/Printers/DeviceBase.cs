/*
 * Wraps a read interface as a device. Status, online flag and connection are all read through it,
 * and status refreshes go through a TaskReentranceManager that calls the overridable
 * InnerUpdateStatusAsync, unless BlockUpdateStatus is set.
 */
namespace Torlafen.Print.Printers {
    using Torlafen.Common.Async;
    using Torlafen.Common.Logging;
    using Torlafen.Print.Connection;
    using Torlafen.Print.DeviceInterface;
    using Torlafen.Print.OEM;
    using System;
    using System.Threading.Tasks;

    public class DeviceBase : IDevice, IDisposable {
        public DeviceBase(IDeviceId deviceEnum, IReadDevice genericInterface, ITrace trace) {
            DeviceEnum = deviceEnum;
            ReadInterface = genericInterface;
            UpdateStatusManager = new TaskReentranceManager<bool>(InnerUpdateStatusAsync, trace, "Update Status");

            // This device is handed to the read interface before any derived constructor body
            // runs, so state set by a derived class is not yet in place when the interface
            // receives it.
            ReadInterface.UpdateDeviceDetail(this);
        }

        public bool BlockUpdateStatus { get; set; }

        public string CodeName => RegisteredSwitches.Instance.CodeNames.GetModelValue(DeviceEnum);
        public IConnectToDevice Connection => ReadInterface.Connection;
        public SystemStatus CurrentState => ReadInterface.CurrentState;
        public virtual IDeviceId DeviceEnum { get; }

        public virtual string DeviceName => Connection.GetInterfaceName();

        public bool IsOnline => ReadInterface.IsOnline;
        public IReadDevice ReadInterface { get; }
        public TaskReentranceManager<bool> UpdateStatusManager { get; }
        /// <summary>
        /// Disposes the connection first, then the read interface; either is skipped when it does
        /// not implement IDisposable.
        /// </summary>
        public void Dispose() {
            if (Connection is IDisposable disposableConnection) {
                disposableConnection.Dispose();
            }

            if (ReadInterface is IDisposable disposableInterface) {
                disposableInterface.Dispose();
            }
        }

        public Task<bool> UpdateStatusAsync() {
            // A blocked update returns an already completed false without scheduling anything on
            // the manager.
            if (BlockUpdateStatus) return Task.FromResult(false);

            return UpdateStatusManager.ScheduleTask();
        }

        protected virtual Task<bool> InnerUpdateStatusAsync() => ReadInterface.UpdateStatusAsync();
    }
}
