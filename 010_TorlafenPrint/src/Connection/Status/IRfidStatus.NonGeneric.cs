/*
 * Reports the RFID antenna position and whether stock is fed, at top of form, or presented.
 */
namespace Torlafen.Print.Connection.Status
{
	internal interface IRfidStatus
	{
		// RFID Related
		int RfidAntennaPosition { get; }
		bool IsStockAtTopOfForm { get; }
		bool IsStockFed { get; }
		bool IsPaperPresented { get; }
	}
}
