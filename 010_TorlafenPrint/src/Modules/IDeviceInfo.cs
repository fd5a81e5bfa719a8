/*
 * Device identity fields and counters, with async reads and writes of the description and the
 * serial number. Each of those async calls takes ignorePrinterErrors, which is false by default.
 * SetSystemModelOemAsync writes the model, OEM and cartridge values together and has no such flag.
 */
using System.Threading.Tasks;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Modules
{
    public interface IDeviceInfo
    {
        char ProductCode { get; }
        byte Oem { get; }
        byte ModelNumber { get; }
        int RecordNumber { get; }
        int TotalPrints { get; }
        Task<PrinterDescription> GetDescriptionAsync(bool ignorePrinterErrors = false);
        Task<string> GetDeviceSerialNumber(bool ignorePrinterErrors = false);
        Task<bool> SetDescriptionAsync(PrinterDescription description, bool ignorePrinterErrors = false);
        Task<bool> SetDeviceSerialNumber(string serialNumber, bool ignorePrinterErrors = false);

        Task<bool> SetSystemModelOemAsync(byte modelNumber, byte oem, ushort oemCartridge);
    }
}
