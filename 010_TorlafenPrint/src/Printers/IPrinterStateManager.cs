/*
 * Exposes the managed interface for one status type and one command type bounded by
 * IPrinterCommand.
 */
namespace Torlafen.Print.Printers
{
    using Torlafen.Print.PrinterDefinitions;

    public interface IPrinterStateManager<TStatus, TByteCommand> where TByteCommand : IPrinterCommand
    {
        IManagedInterface<TStatus, TByteCommand> DeviceInterface { get; }
    }
}
