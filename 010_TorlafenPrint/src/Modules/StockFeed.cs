/*
 * Exposes the printer's stock feed settings as properties that read values from cached status and
 * build the matching set commands, and wraps one-off actions as matched commands sent to the
 * printer. All byte-level work is done by the injected contract, which turns status into values
 * and values into command sequences; this class keeps only that contract and the base printer.
 * Each property getter builds a new property object on every access. The cutter flag and the
 * present behaviour are stored in one present-mode value, so each of those two setters rebuilds
 * that value while keeping the other part.
 */
namespace Torlafen.Print.Modules
{
    using Torlafen.Common.Logging;
    using Torlafen.Print.PrinterDefinitions;
    using Torlafen.Print.Printers;
    using Torlafen.Print.Utilities;
    using System;
    using UnitsNet;
    using UnitsNet.Units;

    /// <summary>
    /// Provides information and commands related to the stock feed mechanism of the printer.
    /// </summary>
    /// <typeparam name="TStatus">The structure holding the status bytes for the printer.</typeparam>
    /// <typeparam name="TCommand">The command format that identifies a valid command sequence.</typeparam>
    public class StockFeed<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IStockFeed
        where TStatus : struct
        where TCommand : IPrinterCommand
    {
        public StockFeed(IStockFeedStatus<TStatus, TCommand> status, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            this.Contract = status;
        }

        /// <summary>
        /// Returns the contract that describes how to interact with the printer.
        /// </summary>
        private IStockFeedStatus<TStatus, TCommand> Contract { get; }

        public IPrinterProperty<bool> CutterEnabled =>
            new FlagProperty<TStatus, TCommand, bool>(
                "Cutter Enabled",
                this.Printer,
                status => this.Contract.PresentMode(status).HasFlag(StockPresentModes.EnableCutter),
                (status, value) =>
                {
                    // The setter starts from the present mode in the status it is given, not from
                    // a separately cached copy.
                    var currentMode = this.Contract.PresentMode(status);

                    // Special case: if the cutter state changes, the transient state is reset to
                    // "present after no activity" in addition to the cutter flag.
                    var isEnabled = this.Contract.PresentMode(status).HasFlag(StockPresentModes.EnableCutter);
                    // Example: the cutter is off and value is true, so the mode becomes
                    // PresentAfterNoActivity with EnableCutter set; if value already matches,
                    // every other present flag is kept.
                    if (isEnabled != value)
                    {
                        currentMode = StockPresentModes.PresentAfterNoActivity;
                    }

                    // Only the EnableCutter flag is changed here; the rest of currentMode passes
                    // through unchanged.
                    var newMode = currentMode.SetByteEnumFlag(StockPresentModes.EnableCutter, value);
                    return this.Contract.SetPresentModeCommand(newMode);
                },
                this.Trace);

        public IPrinterProperty<byte> FeedSpeed =>
            this.CreateProperty<byte>(
                "Feed Speed",
                status => this.Contract.FeedSpeed(status),
                value => this.Contract.SetFeedSpeedCommand(value));

        /// <summary>
        /// Each read fetches status through GetStatus, so the result follows the latest status the
        /// base module provides.
        /// </summary>
        public bool IsCutterModel => this.Contract.IsCutterModel(this.GetStatus());

        public bool IsPaperInstalled => this.Contract.IsMediaFed(this.GetStatus());

        /// <summary>
        /// The raw status byte is wrapped in a resolution type, and the setter sends back only its
        /// Count, so the value round-trips unchanged.
        /// </summary>
        public IPrinterProperty<LengthResolution<byte, Count2>> MaxSearchLength =>
            this.CreateProperty<LengthResolution<byte, Count2>>(
                "Max TOF Search Length",
                status => new LengthResolution<byte, Count2>(this.Contract.MaxLabelSearchLength(status)),
                value => this.Contract.SetMaxSearchLengthCommand(value.Count));

        /// <summary>
        /// The calibration value and the live sensor reading both come from the same status, so
        /// they can be compared directly.
        /// </summary>
        public int PaperOutCalibration => this.Contract.PaperOutCalibration(this.GetStatus());
        public int PaperOutSensorValue => this.Contract.PaperOutSensorValue(this.GetStatus());

        /// <summary>
        /// The getter reduces the full mode to its present behaviour and drops the cutter flag,
        /// which is exposed separately through CutterEnabled.
        /// </summary>
        public IPrinterProperty<PresentMode> PresentMode => new FlagProperty<TStatus, TCommand, PresentMode>(
                "Present Mode",
                this.Printer,
                status => this.Contract.PresentMode(status).ToPresentModeOnly(),
                (status, value) =>
                {
                    var isCutterEnabled = this.Contract.PresentMode(status).HasFlag(StockPresentModes.EnableCutter);
                    // The cutter flag read from the current status is passed in, so changing the
                    // present behaviour never switches the cutter on or off.
                    var newMode = value.ToFullPresentMode(isCutterEnabled);
                    return this.Contract.SetPresentModeCommand(newMode);
                },
                this.Trace);

        public IPrinterProperty<byte> PrintsBeforePresenting =>
            this.CreateProperty<byte>(
                "Present on Count",
                status => this.Contract.PresentCount(status),
                value => this.Contract.SetPresentOnCountCommand(value));

        public IPrinterProperty<byte> PrintSpeed =>
            this.CreateProperty<byte>(
                "Print Speed",
                status => this.Contract.PrintSpeed(status),
                value => this.Contract.SetPrintSpeedCommand(value));

        public IPrinterProperty<byte> ReverseSpeed =>
            this.CreateProperty<byte>(
                "Reverse Speed",
                status => this.Contract.ReverseSpeed(status),
                value => this.Contract.SetReverseSpeedCommand(value));

        public IPrinterProperty<byte> RollFeedSpeed =>
            this.CreateProperty<byte>(
                "Roll Pulling Speed",
                status => this.Contract.RollFeedSpeed(status),
                value => this.Contract.SetRollFeedSpeedCommand(value));

        /// <summary>
        /// As with MaxSearchLength, the raw timer byte is wrapped and only its Count is written
        /// back.
        /// </summary>
        public IPrinterProperty<TimeResolution<byte, Count10>> SecondsBeforePresenting =>
            this.CreateProperty(
                "Seconds Before Presenting",
                status => new TimeResolution<byte, Count10>(this.Contract.PresentTimer(status)),
                value => this.Contract.SetPresentTimerCommand(value.Count));

        /// <summary>
        /// Sends the contract's calibration command; the calibrated result can then be read through
        /// PaperOutCalibration.
        /// </summary>
        public IMatchedCommand CalibratePaperOut()
        {
            return MatchedCommand.Create<TStatus, TCommand>(this.Contract.PaperOutCalibrationCommand(), this.Printer);
        }

        public IMatchedCommand PerformCut()
        {
            return MatchedCommand.Create<TStatus, TCommand>(this.Contract.ToggleCutterCommand(), this.Printer);
        }

        /// <summary>
        /// The inchDistance count is sent as two bytes alongside a fixed distance byte of 20 and a
        /// direction byte.
        /// </summary>
        public IMatchedCommand SendFeedMovement(LengthResolution<ushort, Count1200> inchDistance, FeedDirection direction)
        {
            // The way feed is currently implemented, the feed distance is always set to 20.
            const byte distance = 20;
            // The two bytes are passed to the contract in index order, [0] then [1].
            var distanceResolution = ByteUtilities.GetTwoByteSequence(inchDistance.Count);

            // Forward and any unrecognised direction both give 0; only Reverse sets the high bit,
            // 0x80.
            var directionByte = direction switch
            {
                FeedDirection.Forward => (byte) 0,
                FeedDirection.Reverse => (byte) 0x80,
                _ => (byte) 0
            };
            return MatchedCommand.Create<TStatus, TCommand>(
                this.Contract.DoFeedMovement(directionByte, distance, distanceResolution[0], distanceResolution[1]),
                this.Printer);
        }
    }
}
