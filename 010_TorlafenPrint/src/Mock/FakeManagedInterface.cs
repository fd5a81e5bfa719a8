/*
 * Provides two connection-interface fakes that accept every send, do nothing with it and report
 * success, so code that talks to a device can run with no device attached. The generic form serves
 * typed status and command interfaces, returns a default cached status and forwards status
 * refreshes to a FakeConnectionMonitor. The non-generic form keeps whatever device detail it is
 * given and answers status refreshes with true itself. Both raise StatusUpdated before finishing a
 * refresh, and both start out online and idle.
 */
namespace Torlafen.Print.Mock;

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.DeviceInterface.DataViews;
using Torlafen.Print.Printers;

public class FakeManagedInterface<TStatus, TCommand> : IManagedInterface<TStatus, TCommand>
{
    public event EventHandler<bool>? OnlineStatusChanged;

    public event EventHandler? StatusUpdated;

    public bool CanSendCommands { get; } = true;

    public IConnectToDevice Connection { get; } = default!;

    public IDevice DeviceDetail { get; } = default!;

    public TimeSpan DeviceOnTime { get; }

    public IStatusWriter StatusWriter { get; } = default!;

    public IForwardReadData ConnectionMonitor { get; } = new FakeConnectionMonitor();

    public SystemStatus CurrentState { get; } = SystemStatus.Idle;

    public bool IsOnline { get; set; } = true;

    /// <summary>
    /// The command, file and stream are ignored, and the task is already complete and always true,
    /// so send failures cannot be simulated here.
    /// </summary>
    public Task<bool> ForceSendByteCommandAsync(TCommand command)
    {
        return Task.FromResult(true);
    }

    public Task<bool> ForceSendCommandAsync(IEnumerable<byte> command)
    {
        return Task.FromResult(true);
    }

    public Task<bool> ForceSendFileAsync(string path)
    {
        return Task.FromResult(true);
    }

    public Task<bool> ForceSendStreamAsync(Stream stream)
    {
        return Task.FromResult(true);
    }

    public TStatus GetCachedStatus()
    {
        // Returns the default of TStatus, which is null for reference types.
        return default!;
    }

    public Task<bool> SafeSendByteCommandAsync(TCommand command)
    {
        return Task.FromResult(true);
    }

    public Task<bool> SafeSendCommandAsync(IEnumerable<byte> command)
    {
        return Task.FromResult(true);
    }

    public Task<bool> SafeSendFileAsync(string path)
    {
        return Task.FromResult(true);
    }

    public Task<bool> SafeSendStreamAsync(Stream stream)
    {
        return Task.FromResult(true);
    }

    /// <summary>
    /// The device is ignored, so DeviceDetail stays at its default.
    /// </summary>
    public void UpdateDeviceDetail(IDevice device)
    {
    }

    public Task<bool> UpdateStatusAsync()
    {
        // Subscribers run synchronously before the monitor is asked, so they see the refresh
        // start, not its result.
        this.StatusUpdated?.Invoke(this, EventArgs.Empty);
        return this.ConnectionMonitor.UpdateStatusAsync();
    }
}

public class FakeManagedInterface : IInteractionInterface
{
    public event EventHandler<bool>? OnlineStatusChanged;

    public event EventHandler? StatusUpdated;

    public bool CanSendCommands { get; } = true;

    public IConnectToDevice Connection { get; } = new FakeConnectionStrategy();

    public IDevice DeviceDetail { get; private set; } = default!;

    public TimeSpan DeviceOnTime { get; }

    public IStatusWriter StatusWriter { get; } = default!;

    public IForwardReadData ConnectionMonitor { get; } = new FakeConnectionMonitor();

    public SystemStatus CurrentState { get; } = SystemStatus.Idle;

    public bool IsOnline { get; set; } = true;

    public Task<bool> ForceSendCommandAsync(IEnumerable<byte> command)
    {
        return Task.FromResult(true);
    }

    public Task<bool> ForceSendFileAsync(string path)
    {
        return Task.FromResult(true);
    }

    public Task<bool> ForceSendStreamAsync(Stream stream)
    {
        return Task.FromResult(true);
    }

    public Task<bool> SafeSendCommandAsync(IEnumerable<byte> command)
    {
        return Task.FromResult(true);
    }

    public Task<bool> SafeSendFileAsync(string path)
    {
        return Task.FromResult(true);
    }

    public Task<bool> SafeSendStreamAsync(Stream stream)
    {
        return Task.FromResult(true);
    }

    public void UpdateDeviceDetail(IDevice device)
    {
        // Unlike the generic fake, this one keeps the device, so later reads of DeviceDetail
        // return it.
        this.DeviceDetail = device;
    }

    public Task<bool> UpdateStatusAsync()
    {
        this.StatusUpdated?.Invoke(this, EventArgs.Empty);
        // Always true, whatever ConnectionMonitor would report.
        return Task.FromResult(true);
    }
}
