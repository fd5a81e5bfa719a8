/*
 * Maps a printer family's raw status and command types onto autoloader operations. Every read
 * method takes one TStatus snapshot and returns a single field from it. Every write method only
 * builds a TCommand for the caller to send and executes nothing itself. Because TStatus is
 * constrained to a struct, each status passed in is a copy, so values read from one snapshot stay
 * consistent with each other.
 */
namespace Torlafen.Print.Modules.Autoloader
{
    /// <summary>
    /// API contract
    /// </summary>
    public interface IAutoloaderContract<TStatus, TCommand> where TStatus : struct
    {
        /// <summary>
        /// Robot bin readings come in pairs for bins 1 to 4, a count and a string number, each a
        /// single byte from 0 to 255.
        /// </summary>
        byte RobotArmStatus(TStatus status);
        byte RobotBin1Count(TStatus status);
        byte RobotBin1StringNo(TStatus status);
        byte RobotBin2Count(TStatus status);
        byte RobotBin2StringNo(TStatus status);
        byte RobotBin3Count(TStatus status);
        byte RobotBin3StringNo(TStatus status);
        byte RobotBin4Count(TStatus status);
        byte RobotBin4StringNo(TStatus status);
        char[] RobotDisplayVersion(TStatus status);
        byte[] RobotErrors(TStatus status);
        char[] RobotFlipperVersion(TStatus status);
        char RobotStatus(TStatus status);
        /// <summary>
        /// Takes one byte per bin, in bin order; this contract has no matching per-bin getter.
        /// </summary>
        TCommand SetHopperTypes(byte bin1, byte bin2, byte bin3, byte bin4);
        TCommand BinCalibration();
        TCommand BinEmptyCalibration();
        /// <summary>
        /// Calibration values are signed bytes, -128 to 127. The Center and Skew readings have no
        /// setters here, while each Offset getter pairs with a Set method below.
        /// </summary>
        sbyte GetFlipper90Offset(TStatus status);
        sbyte GetFlipper94Offset(TStatus status);
        sbyte GetFlipperHomeOffset(TStatus status);
        sbyte GetHopper1Center(TStatus status);
        sbyte GetHopper1Offset(TStatus status);
        sbyte GetHopper1Skew(TStatus status);
        sbyte GetHopper2Center(TStatus status);
        sbyte GetHopper2Offset(TStatus status);
        sbyte GetHopper2Skew(TStatus status);
        sbyte GetHopper3Center(TStatus status);
        sbyte GetHopper3Offset(TStatus status);
        sbyte GetHopper3Skew(TStatus status);
        sbyte GetHopper4Center(TStatus status);
        sbyte GetHopper4Offset(TStatus status);
        sbyte GetHopper4Skew(TStatus status);
        sbyte GetPrinterSwingOffset(TStatus status);
        sbyte GetSwingHomeOffset(TStatus status);
        /// <summary>
        /// Takes a raw byte, so a RobotMoveCommands member is cast to it; for example,
        /// (byte)RobotMoveCommands.MoveToIdle gives 0x96.
        /// </summary>
        TCommand PerformRobotMovement(byte moveCode);
        /// <summary>Get the robot total pick count from status</summary>
        /// <param name="status">Status from the printer</param>
        /// <returns>Robot total pick count</returns>
        uint RobotTotalPicks(TStatus status);
        TCommand RotateFlipper();
        /// <summary>
        /// Takes a raw byte; a FlipperPositions member casts to it, for example Degree90 gives 1.
        /// </summary>
        TCommand RotateFlipperTo(byte flipperPosition);
        TCommand SetFlipper90Offset(sbyte value);
        TCommand SetFlipper94Offset(sbyte value);
        TCommand SetFlipperHomeOffset(sbyte value);
        TCommand SetHopper1Offset(sbyte value);
        TCommand SetHopper2Offset(sbyte value);
        TCommand SetHopper3Offset(sbyte value);
        TCommand SetHopper4Offset(sbyte value);
        TCommand SetPrinterSwingOffset(sbyte value);
        TCommand SetSwingHomeOffset(sbyte value);
        TCommand SolenoidOnTest();
    }
}
