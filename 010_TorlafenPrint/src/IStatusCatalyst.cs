using System;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print
{
	/// <summary>
	/// Provides access to the intermediate Status data of a printer.
	/// </summary>
	internal interface IStatusCatalyst : 
		IAlignmentStatus, 
		IDeviceInfoStatus, 
		IHC11Status, 
		ILabelFeedStatus, 
		ILoopUnwinderStatus, 
		IPaperChipStatus, 
		IProductionStatus,
		IStockFeedStatus, 
		ISTM32Status, 
		ITrackCutCount, 
		IUsbSerialStatus, 
		IXyCutterStatus
	{
		PrinterDefinitions.Catalyst.SystemModeFlags_Catalyst SystemMode { get; }
		PrinterDefinitions.Catalyst.ErrorFlags_Catalyst ErrorFlags { get; }
		SystemStatus SystemStatus { get; }
		PrinterDefinitions.Catalyst.MediaStatus_Catalyst MediaStatus { get; }
	}

	#region Summary/Print Queue Related Top-Level Enumeration types

	/// <summary>
	/// The means by which <see cref="StockMode"/> can dictate the
	/// presenting behavior of the printer
	/// </summary>
	[Flags]
	public enum StockPresentMode : byte
	{
		/// <summary>
		/// Stops in place to wait for new commands (in addition to the other bits).
		/// </summary>
		/// <remarks>If this is not set, you may wish to set <see cref="CutAfterEveryPrintNoPresent"/>, to have
		/// the printer feed through its nip.</remarks>
		NonPresentMode = 0x00,

		/// <summary>
		/// (Default) Presents after a certain amount of time has passed (in addition to the other bits).
		/// </summary>
		/// <remarks>
		/// Presenting time is determined by the timer set with Set Present Timer Command.
		/// </remarks>
		PresentAfterNoActivity = 0x01,

		/// <summary>
		/// Feeds the stock so that there's a gap between each cut piece of stock.
		/// </summary>
		/// <remarks>
		/// Used when you really don't want any print to happen during any of the cut motions, or
		/// when a cutter is absent.
		/// </remarks>
		PresentBetweenEveryLabel = 0x02,

		/// <summary>
		/// Cuts and advances the stock an extra distance to continue on without stopping in the nip.
		/// </summary>
		/// <remarks>
		/// This most likely won't work if the stock is terminated with a tick mark or bottom of form. In this case,
		/// use <see cref="NonPresentMode"/>.
		/// </remarks>
		CutAfterEveryPrintNoPresent = 0x04,

		/// <remarks>
		/// Mutually exclusive with <see cref="PresentAfterNoActivity"/>.
		/// </remarks>
		WaitForFeedButtonAfterPresent = 0x08,

		/// <summary>
		/// Feeds the stock and/or presents it when the feed button is pressed by the user.
		/// </summary>
		PresentOnFeedButtonPressed = 0x10,

		/// <summary>
		/// Feeds a full label's length after presenting the stock.
		/// </summary>
		FeedLengthOfLabelAfterPresent = 0x20,

		PresentOnCount = 0x40,

		EnableCutter = 0x80,

		/// <summary>
		/// Ignores the change.
		/// </summary>
		NoChange = 0xFF,
	}

	/// <summary>
	/// Specifies the calibration style for the top-of-form sensor.
	/// </summary>
	public enum TopOfFormSensorMode : byte
	{
		/// <summary>
		/// (Default) Setting that for use with 3" cores, thinner liners and smaller die cut gaps (~8mm or less)
		/// </summary>
		ThroughMode = 0x00,
		/// <summary>
		/// Setting for use with 1" cores, thicker liners and larger die cuts (~8mm and up)
		/// </summary>
		ReflectiveMode = 0x01,
		ContinuousMode = 0x02,
		[Obsolete]
		NoChange = 0xFF
	}

	#endregion Left to Classify
}
