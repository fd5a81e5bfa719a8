using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Utils;
using Torlafen.Common.Logging;

namespace Torlafen.Print.Modules
{
	/// <summary>
	/// Provides commands relating to feeding and presenting the stock in a printer.
	/// </summary>
	internal interface IStockFeedCommands
	{
		IPrinterCommand DoFeedMovement(int dpiDistance, FeedDirection direction);
		IPrinterCommand PaperOutCalibrationCommand();
		/// <summary>
		/// Sets the printing behavior of the printer once a 'page' of stock has been printed.
		/// </summary>
		IPrinterCommand SetPresentModeCommand(StockPresentMode mode);
		IPrinterCommand SetPresentOnCountCommand(int numLabels);
		/// <summary>
		/// Sets the time that must elapse between printed pages before the
		/// printer takes its 'present' action, instead of printing another
		/// page.
		/// </summary>
		/// <param name="seconds">The number of seconds to wait before presenting.
		/// Min: 1
		/// Max: 255
		/// </param>
		/// <returns>
		/// A printer command with details on the sent bytes and the callback action for what to do if the
		/// command were successfully sent.
		/// </returns>
		IPrinterCommand SetPresentTimerCommand(int seconds);

		/// <summary>
		/// Abstracts 'roll' feed speed behavior in terms of DPI.
		/// </summary>
		/// <returns>
		/// A printer command with details on the sent bytes and the callback action for what to do if the
		/// command were successfully sent.
		/// </returns>
		IPrinterCommand SetRollFeedSpeedCommand(int speed);

		/// <summary>
		/// Abstracts 'continuous feed' speed behavior in terms of DPI.
		/// </summary>
		/// <returns>
		/// A printer command with details on the sent bytes and the callback action for what to do if the
		/// command were successfully sent.
		/// </returns>
		IPrinterCommand SetFeedSpeedCommand(int speed);

		/// <summary>
		/// Abstracts the rough idea of the 'preferred speed of printing' in terms of DPI.
		/// </summary>
		/// <param name="speed">The speed you would like to set printing to, with a minimum of 400 dpi and a
		/// maximum of 1000, rounding in .5 sec100th increments</param>
		/// <returns>
		/// A printer command with details on the sent bytes and the callback action for what to do if the
		/// command were successfully sent.
		/// </returns>
		IPrinterCommand SetPrintSpeedCommand(int speed);

		/// <summary>
		/// Abstracts the speed at which the printer moves the media in reverse, in terms of DPI.
		/// </summary>
		/// <returns>
		/// A printer command with details on the sent bytes and the callback action for what to do if the
		/// command were successfully sent.
		/// </returns>
		IPrinterCommand SetReverseSpeedCommand(int speed);

		/// <summary>
		/// Toggles the cutter off or on.
		/// </summary>
		/// <returns>
		/// A printer command with details on the sent bytes and the callback action for what to do if the
		/// command were successfully sent.
		/// </returns>
		IPrinterCommand ToggleCutterCommand();

		/// <summary>
		/// Sets how long the printer should search for the next top of form before abandoning its search.
		/// </summary>
		/// <param name="length">The length in millimeters of the maximum length of stock to feed backwards to locate the top of form.</param>
		/// <returns>
		/// A printer command with details on the sent bytes and the callback action for what to do if the
		/// command were successfully sent.
		/// </returns>
		IPrinterCommand SetMaxSearchLengthCommand(int length);
	}
}
