/*
 * Builds commands that set horizontal and vertical Frhh; IFrhhStatus reads these values back as
 * sbyte.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connection.Commands
{
    internal interface IFrhhCommands
    {
        IPrinterCommand SetHorizontalFrhhCommand(int value);
        IPrinterCommand SetVerticalFrhhCommand(int value);
    }
}
