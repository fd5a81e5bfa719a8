/*
 * Reads a cassette printer's cached status through the managed interface, and adds PrintingStatus,
 * which takes PrintStatus from GetStatus and casts it to PrintStatus_Cassette.
 */
namespace Torlafen.Print.Printers.Cassette
{
    using Common.Logging;

    using Torlafen.Print.Modules;
    using Torlafen.Print.PrinterDefinitions.Cassette;

    public class CassetteProperties : CachedStateModule<CassettePrinterStatus, CassetteByteCommand>
    {
        public CassetteProperties(IManagedInterface<CassettePrinterStatus, CassetteByteCommand> printer, ITrace trace)
            : base(printer, trace)
        {
        }

        public PrintStatus_Cassette PrintingStatus => (PrintStatus_Cassette)this.GetStatus().PrintStatus;
    }
}
