/*
 * Stands in for the device information module, keeping the description, serial number and model
 * fields in memory and reporting success for every write. Factory-default requests and status
 * writing do nothing. SetSystemModelOemAsync goes through FakeHelper, so its three arguments land
 * in ModelNumber, Oem and AllowedCartridgeOemId.
 */
namespace Torlafen.Print.Mock;

using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions;

public class FakeDeviceInfo : IDeviceInfo
{
    public event EventHandler? DescriptionModified;

    public event EventHandler? DeviceSerialNumberModified;

    public struct FakeStatus
    {
        public byte Byte1;
    }

    /// <summary>
    /// This is never assigned, so Byte1 is always 0, and GetStatusDump reports that single byte.
    /// </summary>
    public FakeStatus FakeStatusInstance { get; }

    public byte[]? StatusBytes { get; set; }

    public Task<PrinterDescription> GetDescriptionAsync(bool ignorePrinterErrors = false)
    {
        return Task.FromResult(this.FakeDescription);
    }

    public Task<string> GetDeviceSerialNumber(bool checkForErrors = false)
    {
        return Task.FromResult(this.SerialNumber);
    }

    public StatusDump GetStatusDump()
    {
        return StatusDump.FromStatusObject(this.FakeStatusInstance, new[] { this.FakeStatusInstance.Byte1 });
    }

    [SuppressMessage("Code", "CS1998:Async method lacks 'await' operators and will run synchronously", Justification = "No need for aysnc operations in the fake device.")]
    public async Task<bool> ResetToFactoryDefaultsAsync()
    {
        return true;
    }

    public Task<bool> SetDescriptionAsync(PrinterDescription description, bool ignorePrinterErrors = false)
    {
        this.FakeDescription = description;
        // Raised after the new description is stored, so handlers read the new value.
        this.DescriptionModified?.Invoke(this, new EventArgs());
        return Task.FromResult(true);
    }

    public Task<bool> SetDeviceSerialNumber(string serialNumber, bool ignorePrinterErrors = false)
    {
        // Writes the private SerialNumber that GetDeviceSerialNumber returns, not
        // FakeDeviceSerialNumber, and raises no DeviceSerialNumberModified event.
        this.SerialNumber = serialNumber;
        return Task.FromResult(true);
    }

    [SuppressMessage("Code", "CS1998:Async method lacks 'await' operators and will run synchronously", Justification = "No need for aysnc operations in the fake device.")]
    public async Task<bool> SetFactoryDefaultsAsync()
    {
        return true;
    }

    /// <summary>
    /// With no ShouldSucceedAttribute this always succeeds. The argument order must match the three
    /// names here, so modelNumber goes to ModelNumber, oem to Oem and oemCartridge to
    /// AllowedCartridgeOemId.
    /// </summary>
    [PrinterSetting(nameof(ModelNumber), nameof(Oem), nameof(AllowedCartridgeOemId))]
    public Task<bool> SetSystemModelOemAsync(byte modelNumber, byte oem, ushort oemCartridge) => FakeHelper.SetterMethodAsync(this, new object[] {modelNumber, oem, oemCartridge});

    public int AllowedCartridgeOemId { get; set; } = 0x4000;

    public int AmbientTemperature { get; set; } = 10;

    public byte[] ErrorBytes { get; set; } = new byte[3];

    public PrinterDescription FakeDescription { get; set; } = new PrinterDescription(string.Empty);

    public string FakeDeviceSerialNumber { get; set; } = "??????????";

    public byte ModelNumber { get; set; } = 1;

    public byte Oem { get; set; } = 1;

    public char ProductCode { get; set; } = 'F';

    public int RecordNumber { get; set; } = 1;

    public int TotalPrints { get; set; } = 10;

    /// <summary>
    /// Starts empty, so GetDeviceSerialNumber returns an empty string until a serial number is set.
    /// </summary>
    private string SerialNumber { get; set; } = string.Empty;

    public void WriteStatusData(TextWriter writer)
    {
    }
}
