/*
 * Controls the paper feed and presenter. Readings come from the injected status object on each
 * access. Changes are built by the command set and sent over the connection, and each setter
 * returns the send result. The present-mode and present-count setters first compare with the
 * current status and skip sending when nothing would change. Present mode and the cutter share one
 * flags value, so each setter keeps the other part.
 */
using System;
using Torlafen.Common.Units;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class StockFeed : IStockFeed
    {
        internal StockFeed(IStockFeedStatus status,
                           IStockFeedCommands commands,
                           ISendCommands connection)
        {
            Status = status;
            Connection = connection;
            Commands = commands;
        }

        private ISendCommands Connection { get; }

        private IStockFeedCommands Commands { get; }

        private IStockFeedStatus Status { get; }

        #region IStockFeed

        /// <summary>
        /// The cutter has no separate setting. It is one flag inside the present mode reported by
        /// the status.
        /// </summary>
        public Boolean CutterEnabled => Status.PresentMode.HasFlag(StockPresentMode.EnableCutter);

        public Int32 FeedSpeed => Status.FeedSpeed;

        public Boolean IsCutterModel => Status.IsCutterModel;

        public Boolean IsPaperInstalled => Status.IsMediaFed;

        /// <summary>
        /// Wraps the status's raw byte count in a length type. SetMaxSearchLength sends that count
        /// back unchanged.
        /// </summary>
        public LengthResolution<byte, Count2> MaxSearchLength => new LengthResolution<byte, Count2>(Status.MaxLabelSearchLength);

        public Int32 PaperOutCalibration => Status.PaperOutCalibration;

        public Int32 PaperOutSensorValue => Status.PaperOutSensorValue;

        /// <summary>
        /// Strips the cutter flag, so callers see only the presentation behaviour.
        /// </summary>
        public PresentMode PresentMode => Status.PresentMode.ToPresentModeOnly();

        public Int32 PrintsBeforePresenting => Status.PresentCount;

        public Int32 PrintSpeed => Status.PrintSpeed;

        public Int32 ReverseSpeed => Status.ReverseSpeed;

        public Int32 RollFeedSpeed => Status.RollFeedSpeed;

        public Int32 SecondsBeforePresenting => Status.PresentTimer;

        public Boolean CalibratePaperOut()
        {
            return Connection.SendCommand(Commands.PaperOutCalibrationCommand());
        }

        public Boolean PerformCut()
        {
            return Connection.SendCommand(Commands.ToggleCutterCommand());
        }

        public Boolean SendFeedMovement(Double inchDistance, FeedDirection direction)
        {
            // Distances are sent in printer pixels at 1200 per inch. Convert.ToInt32 rounds a
            // fractional result to the nearest integer, with halves going to the even number (2.5
            // becomes 2).
            var xp = Convert.ToInt32(UnitConversions.InchesToPixels(inchDistance, 1200));
            return Connection.SendCommand(Commands.DoFeedMovement(xp, direction));
        }

        public Boolean SetCutterEnabled(Boolean enable)
        {
            // Returns true without sending when the cutter is already in the requested state.
            if (CutterEnabled != enable)
            {
                // A change also resets presentation to PresentAfterNoActivity, whatever mode was
                // set before, because the two share one command.
                var mode = StockPresentMode.PresentAfterNoActivity;
                if (enable) mode |= StockPresentMode.EnableCutter;
                return Connection.SendCommand(Commands.SetPresentModeCommand(mode));
            }

            return true;
        }

        public Boolean SetFeedSpeed(Int32 speed)
        {
            return Connection.SendCommand(Commands.SetFeedSpeedCommand(speed));
        }

        public Boolean SetMaxSearchLength(LengthResolution<byte, Count2> length)
        {
            return Connection.SendCommand(Commands.SetMaxSearchLengthCommand(length.Count));
        }

        public Boolean SetPresentMode(PresentMode newPresentMode)
        {
            // Merges the current cutter flag into the new mode so that changing presentation
            // leaves the cutter setting unchanged.
            var fullMode = newPresentMode.ToFullPresentMode(CutterEnabled);
            if (Status.PresentMode == fullMode) return true;
            return Connection.SendCommand(Commands.SetPresentModeCommand(fullMode));
        }

        public Boolean SetPrintsBeforePresenting(Int32 presentCount)
        {
            // Compared with the last status reading, so a stale status can skip a needed send or
            // cause a repeated one.
            if (Status.PresentCount == presentCount) return true;
            return Connection.SendCommand(Commands.SetPresentOnCountCommand(presentCount));
        }

        public Boolean SetPrintSpeed(Int32 speed)
        {
            return Connection.SendCommand(Commands.SetPrintSpeedCommand(speed));
        }

        public Boolean SetReverseSpeed(Int32 speed)
        {
            return Connection.SendCommand(Commands.SetReverseSpeedCommand(speed));
        }

        public Boolean SetRollFeedSpeed(Int32 speed)
        {
            return Connection.SendCommand(Commands.SetRollFeedSpeedCommand(speed));
        }

        public Boolean SetSecondsBeforePresenting(Int32 seconds)
        {
            return Connection.SendCommand(Commands.SetPresentTimerCommand(seconds));
        }

        #endregion
    }
}
