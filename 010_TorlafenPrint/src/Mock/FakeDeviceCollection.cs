/*
 * Keeps devices for tests in memory. Devices added with AddFakeDevice stay pending until
 * RefreshAllDevicesAsync moves them into the refreshed list, raising DeviceAdded for each, and
 * then updates the status of every refreshed device. The TCP-IP, USB and single-device refreshes
 * return no devices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock;

public class FakeDeviceCollection : IDeviceCollection
{
	private IList<IDevice> GeneratedDevices { get; } = new List<IDevice>();

	private IList<IDevice> RefreshedDevices { get; set; } = new List<IDevice>();

	public FakeDeviceCollection() { }
	public event EventHandler<IDevice> DeviceAdded;
	public event EventHandler<IDevice> DeviceRemoved;

	public void AddFakeDevice(IDevice Device) {
		GeneratedDevices.Add(Device);
	}

	/// <summary>
	/// Returns the live list, so later refreshes show up in it, and enumerating it while a refresh
	/// adds devices throws.
	/// </summary>
	public IEnumerable<IDevice> GetDeviceCollection() => RefreshedDevices;

	public UsbSerialNumberManager GetSerialNumberManager() {
		return null;
	}

	/// <summary>
	/// Refreshed devices accumulate across calls, and a device added twice appears twice. Status
	/// updates run one after another, so a failing update stops the rest and the method throws.
	/// </summary>
	public async Task<IEnumerable<IDevice>> RefreshAllDevicesAsync() {
		foreach (var device in GeneratedDevices) {
			RefreshedDevices.Add(device);
			DeviceAdded?.Invoke(this, device);
		}
		GeneratedDevices.Clear();
		foreach (var device in RefreshedDevices) {
			await device.UpdateStatusAsync().ConfigureAwait(false);
		}
		return RefreshedDevices;
	}

	public Task<IDevice> RefreshSingleDevice(IConnectToDevice connection) {
		return Task.FromResult((IDevice)null);
	}

	public Task<IDevice> RefreshTcpDevice(IPAddress ipAddress) {
		throw new NotImplementedException();
	}

	public Task<IDevice> RefreshTcpDevice(string hostName) {
		throw new NotImplementedException();
	}

	public async Task<IEnumerable<IDevice>> RefreshTcpIpDevicesAsync() {
		return Enumerable.Empty<IDevice>();
	}

	public Task<IEnumerable<IDevice>> RefreshUsbDevicesAsync() {
		return Task.FromResult<IEnumerable<IDevice>>(Enumerable.Empty<IDevice>());
	}

	public void Dispose() { }
}
