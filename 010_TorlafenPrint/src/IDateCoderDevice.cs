using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.DateCoder;

namespace Torlafen.Print
{
    public interface IDateCoderDevice:
        ITorlafenPrinter, IHaveCoreChip, IHaveFactoryDefaults
    {
        IManagedInterface<DateCoderStatusStruct, DateCoderByteCommand> StatusConnection { get; }
    }
}
