/*
 * Exposes read-only stock-feed readings: four byte speeds, paper-out calibration and sensor bytes,
 * present count, mode and timer, plus cutter and media-fed flags.
 */
namespace Torlafen.Print.Connection.Status
{
  internal interface IStockFeedStatus
  {
    byte RollFeedSpeed { get; }

    byte FeedSpeed { get; }

    byte PrintSpeed { get; }

    byte ReverseSpeed { get; }

    bool IsCutterModel { get; }

    byte PaperOutCalibration { get; }

    byte PaperOutSensorValue { get; }

    byte PresentCount { get; }

    StockPresentMode PresentMode { get; }

    byte PresentTimer { get; }

    bool IsMediaFed { get; }
  }
}
