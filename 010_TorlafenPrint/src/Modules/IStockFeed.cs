using Torlafen.Print.PrinterDefinitions;
using UnitsNet;
using Torlafen.Print.Primitives.IntegerResolution;
using Torlafen.Print.Primitives.IntegerResolution.Granularity;

namespace Torlafen.Print.Modules
{
    public interface IStockFeed
    {
        IPrinterProperty<bool> CutterEnabled { get; }
        IPrinterProperty<byte> FeedSpeed { get; }
        /// <summary>
        /// back of torlafen lei (LE-TEC Cutter) is d07,
        /// front of torlafen lei (LE-TEC Cutter) is d12
        /// </summary>
        bool IsCutterModel { get; }
        bool IsPaperInstalled { get; }
        IPrinterProperty<LengthResolution<byte, Count2>> MaxSearchLength { get; }
        int PaperOutCalibration { get; }
        int PaperOutSensorValue { get; }
        IPrinterProperty<PresentMode> PresentMode { get; }
        IPrinterProperty<byte> PrintsBeforePresenting { get; }
        IPrinterProperty<byte> PrintSpeed { get; }
        IPrinterProperty<byte> ReverseSpeed { get; }
        IPrinterProperty<byte> RollFeedSpeed { get; }
        IPrinterProperty<TimeResolution<byte, Count10>> SecondsBeforePresenting { get; }
        IMatchedCommand CalibratePaperOut();
        IMatchedCommand PerformCut();
        IMatchedCommand SendFeedMovement(LengthResolution<ushort, Count1200> inchDistance, FeedDirection direction);
    }

    public enum PresentMode
    {
        /// <summary>
        /// No presenting allowed
        /// </summary>
        NonPresentMode = 0x00,
        /// <summary>
        /// PresentAfterNoActivity == 'X' Setting
        /// </summary>
        PresentAfterNoActivity = 0x01,
        /// <summary>
        /// PresentBetweenEveryLabel == 'P' Setting
        /// </summary>
        PresentBetweenEveryLabel = 0x02,
        /// <summary>
        /// CutAfterEveryPrintNoPresent == 'C' Setting
        /// </summary>
        CutAfterEveryPrintNoPresent = 0x03,
        /// <summary>
        /// PresentOnFeedButtonPressed == 'F' Setting
        /// </summary>
        PresentOnFeedButtonPressed = 0x04,
        /// <summary>
        /// FeedLengthOfLabelAfterPresent == 'L' Setting
        /// </summary>
        FeedLengthOfLabelAfterPresent = 0x05,
        /// <summary>
        /// PresentOnCount == 'O' Setting
        /// </summary>
        PresentOnCount = 0x06
    }
}
