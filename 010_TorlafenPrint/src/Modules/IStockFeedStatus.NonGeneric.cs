using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Management;
using Torlafen.Print.Modules;
using Torlafen.Print.Utils;
using Torlafen.Print.Utils.Status;

namespace Torlafen.Print.Modules
{
	/// <summary>
	/// Provides status commands relating to feeding and presenting the stock in a printer.
	/// </summary>
	internal interface IStockFeedStatus
	{
		byte FeedSpeed { get; }
		bool IsCutterModel { get; }
		bool IsMediaFed { get; }
		byte MaxLabelSearchLength { get; }
		byte PaperOutCalibration { get; }
		byte PaperOutSensorValue { get; }
		byte PresentCount { get; }
		StockPresentMode PresentMode { get; }
		byte PresentTimer { get; }
		byte PrintSpeed { get; }
		byte ReverseSpeed { get; }
		byte RollFeedSpeed { get; }
	}
}
