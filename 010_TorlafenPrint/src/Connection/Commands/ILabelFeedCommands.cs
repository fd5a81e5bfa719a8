/*
 * Builds the single command that selects the top-of-form sensor mode.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connection.Commands
{
    internal interface ILabelFeedCommands
    {
        IPrinterCommand TopOfFormCommand(TopOfFormSensorMode mode);
    }
}
