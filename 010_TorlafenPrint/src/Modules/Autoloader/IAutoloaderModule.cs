/*
 * Declares the autoloader surface that AutoloaderModule implements, plus the robot error flags and
 * head lifter codes it reads.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Print.Primitives;
using Torlafen.Print.Primitives.IntegerResolution.Granularity;
using System.Collections.Generic;

namespace Torlafen.Print.Modules.Autoloader
{
	public interface IAutoloaderModule
	{
		IPrinterProperty<TimeResolution<byte, Count50>> AutoLoadDelay { get; }
		IPrinterProperty<CassetteLoadModes> CassetteLoadMode { get; }
		HopperBins CurrentHopperBin { get; }
		int CurrentHopperCount { get; }
		int CurrentHopperPercentRemaining { get; }
		IPrinterProperty<DisplayString> RobotDisplayString { get; }
		RobotErrors RobotError { get; }
		RobotStates RobotState { get; }
		RobotVersion RobotVersion { get; }
		Task<HopperTypes> GetHopperTypeInfoAsync();
		HopperValue<byte> HopperIndices { get; }
		bool IsAutoLoaderAttached { get; }
		HopperCounts HopperInfo { get; }
		/// <summary>
		/// Returns the total number of cassettes of the given type remaining in the hoppers
		/// </summary>
		int NumberOfCassettesRemaining(byte cassetteType);
		Task<bool> RestoreAutoloaderDefaults();
		Task<bool> SetHopperTypeStringsInFlash(IEnumerable<HopperDescription> hopperDescriptions);
	}

	/// <summary>
	/// Each error is its own bit, so several can be reported at once; AutoloaderModule casts the
	/// status error value into this type and reports None while the robot is disconnected.
	/// </summary>
	[Flags]
	public enum RobotErrors
	{
		None = 0,
		ArmFlipper = 0x0001,
		ArmVerticalMovement = 0x0002,
		ArmSwingError = 0x0004,
		PickError = 0x0008,
		ArmStall = 0x0010,
		CoverOpen = 0x0020,
		DroppedCassette = 0x0040,
		HopperOut = 0x0080,
		HopperTypeNotInstalled = 0x0100,
		CassetteUnknown = 0x0200,
		CassetteMismatch = 0x0400,
		BinNotInstalled = 0x0800,
		CassetteLost = 0x1000
	}

	/// <summary>
	/// Up and Down both carry the 0x80 bit, which AutoloaderModule masks off the robot arm status
	/// before reading the hopper bin.
	/// </summary>
	public enum SPHeadLifterStatus
	{
		Unknown = 0,
		Up = 0x80,
		Down = 0x81
	}
}
