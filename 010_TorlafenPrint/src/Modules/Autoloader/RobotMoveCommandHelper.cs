/*
 * Builds robot command codes by adding the bin's byte value to a fixed base for each action: 128
 * to move to a bin, 132 to check its level, and 136 to move to its home.
 */
namespace Torlafen.Print.Modules.Autoloader;

public static class RobotMoveCommandHelper
{
	public static RobotMoveCommands MoveToBin(HopperBins binNumber)
	{
		var baseWaitPositionCommand = (byte)128;
		var binOffset = binNumber.ToByte();
		// For a bin whose byte value is 2, this gives 130; the sum is an int, and the byte cast
		// keeps only its low eight bits.
		var tempResult = baseWaitPositionCommand + binOffset;
		return (RobotMoveCommands)(byte) tempResult;
	}

	public static RobotMoveCommands CheckBinLevel(HopperBins binNumber)
	{
		var baseBinLevelCommand = (byte)132;
		var tempResult = baseBinLevelCommand + binNumber.ToByte();
		return (RobotMoveCommands)(byte) tempResult;
	}

	public static RobotMoveCommands MoveToBinHome(HopperBins binNumber)
	{
		var baseWaitPositionCommand = (byte)136;
		var binOffset = binNumber.ToByte();
		return (RobotMoveCommands)(byte)(baseWaitPositionCommand + binOffset);
	}
}
