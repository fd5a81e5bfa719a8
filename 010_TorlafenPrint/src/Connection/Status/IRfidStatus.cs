/*
 * Reads the RFID antenna position and the stock presentation flags from a status. It declares no
 * method that returns a TCommand.
 */
namespace Torlafen.Print.Connection.Status
{
    public interface IRfidStatus<TStatus, TCommand>
    {
        int RfidAntennaPosition(TStatus status);
        bool IsPaperPresented(TStatus status);
        bool IsStockAtTopOfForm(TStatus status);
        bool IsStockFed(TStatus status);
    }
}
