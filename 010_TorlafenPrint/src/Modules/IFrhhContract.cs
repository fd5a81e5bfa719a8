/*
 * Reads the horizontal and vertical signed Frhh values from a status and builds a command to set
 * each one. TStatus must be a value type, and the command type must implement IPrinterCommand.
 */
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Modules
{
    public interface IFrhhContract<TStatus, TByteCommand> where TStatus: struct where TByteCommand : IPrinterCommand
    {
        sbyte FrhhHorizontal(TStatus status);
        sbyte FrhhVertical(TStatus status);

        TByteCommand SetHorizontalFrhhCommand(sbyte value);
        TByteCommand SetVerticalFrhhCommand(sbyte value);

    }
}
