/*
 * A test connection monitor that starts online. Each UpdateStatusAsync raises DataReceived with
 * the current Payload and then reports success without doing any I/O.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock;

public class FakeConnectionMonitor : IForwardReadData
{
	public IConnectToDevice Connection { get; } = new FakeConnectionStrategy();

	public event EventHandler<IReadOnlyList<byte>> DataReceived;
	public event EventHandler<bool> OnlineStatusChanged;
	public SystemStatus CurrentState { get; }

	public bool IsOnline { get; set; } = true;

	/// <summary>
	/// The same array is delivered on every update; assigning a new array changes what later
	/// updates send.
	/// </summary>
	public byte[] Payload { get; set; } = {0x10, 0x20, 0x30, 0x40};

	public IDevice DeviceDetail { get; private set; }

	public void UpdateDeviceDetail(IDevice device)
	{
		DeviceDetail = device;
	}

	public Task<bool> UpdateStatusAsync()
	{
		DataReceived?.Invoke(this, Payload);
		return Task.FromResult(true);
	}
}
