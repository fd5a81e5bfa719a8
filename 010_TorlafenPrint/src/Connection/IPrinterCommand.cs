/*
 * A printer command: its raw bytes, plus a settable flag recording whether it was sent.
 */
namespace Torlafen.Print.Connection
{
	public interface IPrinterCommand
	{
		bool WasSent { get; set; }

		byte[] GetBytes();
	}
}
