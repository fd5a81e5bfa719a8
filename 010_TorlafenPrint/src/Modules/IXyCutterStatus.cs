/*
 * Declares read-only cutter settings: two factory offsets as unsigned 16-bit values, user offsets
 * and other adjustments as signed bytes, one cutting pressure as an unsigned byte, and three
 * yes/no flags.
 */
namespace Torlafen.Print.Modules
{
    internal interface IXyCutterStatus
    {
        bool HasSideCutSetting { get; }

        ushort FactoryCutterOffset { get; }

        ushort FactoryHorizontalOffset { get; }

        /// <summary>
        /// Signed byte, so the value spans -128 to 127.
        /// </summary>
        sbyte UserCutterOffset { get; }

        sbyte UserHorizontalOffset { get; }

        byte CuttingPressure { get; }

        sbyte ForwardPressureOffset { get; }

        sbyte HpglHorizontalOffset { get; }

        sbyte HpglVerticalOffset { get; }

        sbyte LeftToRightPressureOffset { get; }

        sbyte ReversePressureOffset { get; }

        sbyte RightToLeftPressureOffset { get; }

        sbyte UserCuttingPressure { get; }

        sbyte UserXyCutterAdjustFactor { get; }

        sbyte XyCutterAdjustmentFactor { get; }

        bool SideCutSet { get; }
        bool AbortCutOnCoverOpenSet { get; }
    }
}
