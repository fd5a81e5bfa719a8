/*
 * Builds commands that read or write one numbered flash page. Page numbers are bytes, so they
 * range from 0 to 255.
 */
namespace Torlafen.Print.Modules
{
    public interface IFlashPageContract<TCommand>
    {
        TCommand GetFlashPageData(byte pageNumber);
        TCommand SendFlashPageData(byte pageNumber, PrinterDefinitions.ByteSequence data);
    }
}
