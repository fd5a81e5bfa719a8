/*
 * Exposes the USB serial as a single string printer property.
 */
using Torlafen.Print.Connection;

namespace Torlafen.Print.Modules
{
    public interface IUsbSerialNumber
    {
        IPrinterProperty<string> StatusValue { get; }

    }
}
