
/*
 * Reads stock-feed settings from a status and builds the commands that change them. Several
 * settings pair a byte getter with a Set...Command that takes one byte, so any value from 0 to 255
 * can be passed. PresentMode is the exception, using StockPresentModes on both sides.
 */
namespace Torlafen.Print.Modules
{
    public interface IStockFeedStatus<TStatus, TCommand>
    {
        /// <summary>
        /// Distance is passed as two separate bytes, so a caller holding a wider value must split
        /// it before calling.
        /// </summary>
        TCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2);
        byte FeedSpeed(TStatus status);
        bool IsCutterModel(TStatus status);
        bool IsMediaFed(TStatus status);
        byte MaxLabelSearchLength(TStatus status);
        byte PaperOutCalibration(TStatus status);
        TCommand PaperOutCalibrationCommand();
        byte PaperOutSensorValue(TStatus status);
        byte PresentCount(TStatus status);
        StockPresentModes PresentMode(TStatus status);
        byte PresentTimer(TStatus status);
        byte PrintSpeed(TStatus status);
        byte ReverseSpeed(TStatus status);
        byte RollFeedSpeed(TStatus status);
        TCommand SetFeedSpeedCommand(byte value);
        TCommand SetMaxSearchLengthCommand(byte value);
        TCommand SetPresentModeCommand(StockPresentModes value);
        TCommand SetPresentOnCountCommand(byte value);
        TCommand SetPresentTimerCommand(byte value);
        TCommand SetPrintSpeedCommand(byte value);
        TCommand SetReverseSpeedCommand(byte value);
        TCommand SetRollFeedSpeedCommand(byte value);
        /// <summary>
        /// Unlike the other setters, this one takes no value, so the command itself carries no
        /// target state.
        /// </summary>
        TCommand ToggleCutterCommand();
    }
}
