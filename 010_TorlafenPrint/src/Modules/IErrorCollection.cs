/*
 * Exposes the current printer errors as an enumerable, plus whether the firmware reported any.
 */
using System.Collections.Generic;

namespace Torlafen.Print.Modules
{
    public interface IErrorCollection : IEnumerable<PrinterError>
    {
        bool HasFirmwareErrors { get; }
    }
}
