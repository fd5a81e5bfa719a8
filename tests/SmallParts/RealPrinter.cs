using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Cache;
using Torlafen.Print.Connection;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Tests.SmallParts
{
    /// <summary>
    /// Builds a model as its StructStatusPrinterFactory does, with its own contract, interface and
    /// constructor, but starts the print queue cache empty: PrintQueueState.Empty() needs System.Printing.
    /// </summary>
    public static class RealPrinter
    {
        public static TPrinter Connect<TPrinter, TStatus, TCommand, TContract>(IDeviceFactory factory, IConnectToDevice connection)
            where TPrinter : ITorlafenPrinter
            where TStatus : struct
            where TCommand : IPrinterCommand
            where TContract : IManagedContract<TStatus>, new()
        {
            var structFactory = (StructStatusPrinterFactory<TPrinter, TStatus, TCommand, TContract>)factory;
            var contract = new TContract();
            var trace = new NullTracer();
            var printQueueCache = new StateCache<PrintQueueState>(true);
            var deviceInterface = structFactory.BaseFactory.ManageStruct<TStatus, TCommand>(
                connection, new StateCache<TStatus>(true), contract, trace, printQueueCache, structFactory.PacketParser ?? new StandardStatusPacket.Parser());
            var printer = structFactory.Constructor(contract, deviceInterface, new PrintQueueMonitor(printQueueCache, trace), trace);
            printer.UpdateStatusAsync().GetAwaiter().GetResult();
            return printer;
        }
    }
}
