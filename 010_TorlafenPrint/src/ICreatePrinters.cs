/*
 * Creates a USB printer connection from a printer name and two RegistryId values (vid, pid), and
 * lists the objects that describe which printers to create.
 */
using Torlafen.Print.Registration;
using Torlafen.Print.Connection;
using System.Collections.Generic;

namespace Torlafen.Print
{
    internal interface ICreatePrinters
    {
        IPrinterConnection CreateUsbConnection(string printerName, RegistryId vid, RegistryId pid);

        IEnumerable<PrinterCreationObject> GetAllPrinterCreationObjects();
    }
}
