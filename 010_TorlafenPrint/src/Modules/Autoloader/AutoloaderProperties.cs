/*
 * Reads autoloader values out of the printer status through the contract and exposes them as plain
 * values or as settable printer properties. Robot commands are built by the contract and sent as
 * byte commands through the printer. The cassette style table is the one part not held in status.
 * It lives in flash page 2 as ASCII text, is read through FlashPage and deserialized into
 * CachedStyleTable, and is written back by overlaying the new bytes onto the current page. Most
 * getters call GetStatus themselves, so getters read separately do not share one status value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Optional;
using Torlafen.Common;
using Torlafen.Common.Collections;
using Torlafen.Common.Logging;
using Torlafen.Common.Utilities;
using Torlafen.Print.Cache;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.Autoloader;
using Torlafen.Print.Utilities;
using UnitsNet;

namespace Torlafen.Print.Modules.Autoloader;

/// <summary>
///     Creates a lot of properties for access to the autoloader module that can be shared across interfaces.
/// </summary>
public class AutoloaderProperties<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>
    where TStatus : struct where TCommand : PrinterDefinitions.IPrinterCommand
{
    /// <summary>
    /// Holds the last deserialized style table. It is reused only while flash page 2 is also cached
    /// (see IsStyleTableCacheValid).
    /// </summary>
    private StateCache<CassetteStyleTable> CachedStyleTable { get; } = new(null, true);

    /// <summary>
    ///     Creates a module for managing Autoloader (also known as robot, hopper, or ribbon cassette loader) commands.
    /// </summary>
    /// <remarks>
    ///     This module includes:
    ///     <para>
    ///     1. Properties for showing robot status, bin contents, and configuration.
    ///     </para>
    ///     2. Commands for running robot behaviors.
    ///     <remarks>
    ///         The Autoloader module is dependent on flash page access.
    ///     </remarks>
    /// </remarks>
    public AutoloaderProperties(IAutoloaderContract<TStatus, TCommand> contract,
        Printers.IManagedInterface<TStatus, TCommand> printer, IArbitraryFlashPage flashPage, ITrace trace) :
        base(printer,
            trace)
    {
        FlashPage = flashPage;
        Contract = contract;
    }

    /// <summary>
    /// Maps raw status fields to values and builds command bytes. Every property and command in
    /// this class goes through it.
    /// </summary>
    public IAutoloaderContract<TStatus, TCommand> Contract { get; }

    /// <summary>
    ///     The <see cref="IArbitraryFlashPage" /> providing read/write access to flash page data on the printer.
    /// </summary>
    public IArbitraryFlashPage FlashPage { get; }

    /// <summary>
    /// Reads the four bin style indices from status and writes all four at once through
    /// SetHopperTypes. Each index selects an entry of the cassette style table.
    /// </summary>
    public IPrinterProperty<HopperValue<byte>> CassetteStyleIndices =>
        CreateProperty("Cassette Style Indices",
            status => new HopperValue<byte>(Contract.RobotBin1StringNo(status),
                Contract.RobotBin2StringNo(status), Contract.RobotBin3StringNo(status), Contract.RobotBin4StringNo(status)),
            value => Contract.SetHopperTypes(value.Bin1, value.Bin2, value.Bin3, value.Bin4));

    /// <summary>
    /// Read from a fresh GetStatus call on every access.
    /// </summary>
    public UInt32 TotalPicks => Contract.RobotTotalPicks(GetStatus());

    /// <summary>
    ///     Checks whether the <see cref="CassetteStyleTable" /> can be accessed if asked.
    /// </summary>
    public bool CanAccessStyleTable() => IsStyleTableCacheValid() || FlashPage.CanAccessFlashPage(2);

    /// <summary>
    ///     Gets the <see cref="CassetteStyleTable" /> of Ribbon Cassette types in the autoloader.
    /// </summary>
    public async Task<CassetteStyleTable> GetCassetteStyleTableAsync()
    {
        // A cached table counts only while flash page 2 is still cached too, so losing the page
        // forces a new read from flash.
        if (IsStyleTableCacheValid())
        {
            return CachedStyleTable.Value;
        }

        // Any exception while reading or deserializing is logged and turned into a null result, so
        // callers must check for null instead of catching.
        try
        {
            Trace.Info("Hopper type information was not cached. Gathering from flash page.");
            var descriptions = await GetHopperTypeStringsFromFlash().ConfigureAwait(false);
            // Storing the table before returning lets later calls take it from the cache for as
            // long as page 2 stays cached.
            CachedStyleTable.Update(new CassetteStyleTable(descriptions.ToRecord()));
            return CachedStyleTable.Value;
        }
        catch (Exception e)
        {
            Trace.Error(ExceptionMessage.Handled(e, "Failed to get new Hopper Type information."));
            return null;
        }
    }

    /// <summary>
    ///     Checks whether the internal cache storing the <see cref="CassetteStyleTable" /> is valid. This means both the quality
    ///     of the flash page data and the its internal cache.
    /// </summary>
    public bool IsStyleTableCacheValid() => FlashPage.IsPageCached(2) && CachedStyleTable.Value != null;

    /// <summary>
    ///     Saves a <see cref="CassetteStyleTable" /> to flash as the new ribbon cassette style table.
    /// </summary>
    public async Task<bool> SetHopperTypeStringsInFlash(IEnumerable<HopperDescription> hopperDescriptions)
    {
        var serialized = AutoloaderModuleExtensions.SerializeHopperDescriptions(hopperDescriptions);

        var hopperBytes = System.Text.Encoding.ASCII.GetBytes(serialized);

        // The page is always exactly 256 bytes. Longer text is cut after 256 bytes, and shorter
        // text is filled with 0xFF. For example, 100 characters become 100 ASCII bytes followed by
        // 156 bytes of 0xFF, which GetHopperTypeStringsFromFlash strips again.
        var hopperBytesPage2 = new PrinterDefinitions.ByteSequence(hopperBytes.Take(256)).PadTo(256, 0xFF).ToArray();

        try
        {
            // The current page is read first so that WithUpdatedBytes can build the full page to
            // write from it.
            var page2 = await FlashPage.GetFlashPageAsync(2, false).ConfigureAwait(false);

            var set2 = page2.WithUpdatedBytes(hopperBytesPage2);

            // Returns whatever SetFlashPageAsync reports. Exceptions from either the read or the
            // write become false.
            return await FlashPage.SetFlashPageAsync(2, set2, false).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Trace.Error(ExceptionMessage.Handled(ex, "Sending Hopper Strings: "));
            return false;
        }
    }

    private async Task<IEnumerable<HopperDescription>> GetHopperTypeStringsFromFlash()
    {
        Trace.Info("Gathering Flash Page 2 for Hopper type descriptions");
        var page2 = await FlashPage.GetFlashPageAsync(2, false).ConfigureAwait(false);

        // A missing page yields null rather than an empty list, and GetCassetteStyleTableAsync
        // passes this on.
        if (page2 == null)
        {
            Trace.Warning("Could not get flash page 2 bytes to read Hopper Strings");
            return null;
        }

        var hopperTypeData = page2.Bytes;

        // Every 0xFF byte is removed before the rest is decoded as ASCII, not only the trailing
        // padding.
        var serializedData = System.Text.Encoding.ASCII.GetString(hopperTypeData.Where(b => b != 0xFF).ToArray());

        // CRLF pairs are replaced with " \ " so the logged data stays on one line.
        Trace.Info($"Received serialized data for Hopper Strings. [Data: {serializedData.Replace("\r\n", " \\ ")}]");

        return AutoloaderModuleExtensions.DeserializeHopperDescriptions(serializedData);
    }

    /// <summary>
    ///     The bin that the robot is currently holding a cassette in.
    ///     Default is Bin 1.
    /// </summary>
    public HopperBins CurrentHopperBin => (Contract.RobotArmStatus(GetStatus()) & ~0x80) switch
    {
        1 => HopperBins.Bin1,
        2 => HopperBins.Bin2,
        3 => HopperBins.Bin3,
        4 => HopperBins.Bin4,
        _ => HopperBins.Bin1
    };

    /// <summary>
    ///     The number of cassettes remaining in the bin the robot is currently holding a cassette in.
    /// </summary>
    public Int32 CurrentHopperCount => HopperInfo.GetBinValue(CurrentHopperBin).GetCassettesRemaining();

    /// <summary>
    /// CurrentHopperBin clears bit 0x80 of the arm status and maps 1 to 4 onto the bins, with any
    /// other value falling back to Bin1. For example, 0x82 gives Bin2. That bin's HopperStatus then
    /// supplies the percentage.
    /// </summary>
    public Int32 CurrentHopperPercentRemaining => HopperInfo.GetBinValue(CurrentHopperBin).GetPercentRemaining();

    /// <summary>
    ///     The display version of the Autoloader.
    /// </summary>
    public String DisplayVersion
    {
        get
        {
            // The contract may return null, which becomes an empty string rather than null.
            var result = Contract.RobotDisplayVersion(GetStatus());

            return result == null ? String.Empty : new string(result);
        }
    }

    /// <summary>
    ///     The version of the flipper as read from the last release process.
    /// </summary>
    public ChecksumDatedVersion FlipperVersion
    {
        get
        {
            // A null coerced string means no flipper version is available.
            var possibleString = Contract.RobotFlipperVersion(GetStatus()).CoerceCharArray();
            if (possibleString == null)
            {
                return null;
            }

            try
            {
                // The fields are taken from positions 0, 5 and 13 with lengths 4, 8 and 4, and the
                // date format passed is MMddyyyy. Any exception from the parse gives null instead
                // of propagating.
                return ChecksumDatedVersion.ParseString(possibleString.MaybeSubstring(0, 4), possibleString.MaybeSubstring(5, 8), possibleString.MaybeSubstring(13, 4), "MMddyyyy");
            }
            catch
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Same value as reading CassetteStyleIndices.Value.
    /// </summary>
    public HopperValue<byte> HopperIndices => CassetteStyleIndices.Value;

    /// <summary>
    ///     The count from each bin.
    /// </summary>
    public HopperValue<HopperStatus> HopperInfo
    {
        get
        {
            // One status read feeds all four counts, so they come from the same snapshot.
            var status = GetStatus();
            return new(
                new HopperStatus(Contract.RobotBin1Count(status)),
                new HopperStatus(Contract.RobotBin2Count(status)),
                new HopperStatus(Contract.RobotBin3Count(status)),
                new HopperStatus(Contract.RobotBin4Count(status)));
        }
    }

    /// <summary>
    ///     The robot error state if any error is occurring.
    /// </summary>
    public ErrorFlags_Autoloader RobotError => (ErrorFlags_Autoloader)(RobotState == RobotStates.Idle
        ? 0
        : StatusUtility.CoallesceFlags(Contract.RobotErrors(GetStatus())));

    /// <summary>
    ///     The current state of the robot arm.
    /// </summary>
    public RobotStates RobotState => Contract.RobotStatus(GetStatus()) switch
    {
        'I' => RobotStates.Idle,
        'B' => RobotStates.Busy,
        'P' => RobotStates.Paused,
        'X' => RobotStates.Disconnected,
        _ => RobotStates.Unknown
    };

    public Int32 NumberOfCassettesRemaining(byte cassetteType)
    {
        // Adds up the remaining cassettes over every bin whose style index equals cassetteType.
        // For example, indices (3, 5, 3, 0) with counts (10, 2, 4, 0) give 14 for type 3. A type
        // held by no bin sums to 0.
        var numberOfCassettesForType = GetMatchingBins(CassetteStyleIndices.Value, cassetteType).Select(b => (Int32)HopperInfo.GetBinValue(b).GetCassettesRemaining());
        return numberOfCassettesForType.Sum();
    }

    /// <summary>
    /// Checks bins in the order EnumUtil.ToEnumerable yields them. It is static so it works on any
    /// index set passed in.
    /// </summary>
    internal static IEnumerable<HopperBins> GetMatchingBins(HopperValue<byte> indices, byte cassetteType) =>
        EnumUtil.ToEnumerable<HopperBins>().Where(b => indices.GetBinValue(b) == cassetteType);
        
    /// <summary>
    /// Each offset property wraps the signed byte count from status in a LengthResolution with
    /// Count300 units and writes back only its Count. Offsets are therefore limited to -128 through
    /// 127 counts.
    /// </summary>
    public IPrinterProperty<LengthResolution<sbyte, Count300>> Flipper90Offset =>
        CreateProperty("Flipper 90 Degree Offset", s => new LengthResolution<sbyte, Count300>(Contract.GetFlipper90Offset(s)),
            value => Contract.SetFlipper90Offset(value.Count));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> Flipper94Offset =>
        CreateProperty("Flipper 95 Degree Offset", s => new LengthResolution<sbyte, Count300>(Contract.GetFlipper94Offset(s)),
            value => Contract.SetFlipper94Offset(value.Count));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> FlipperHomeOffset =>
        CreateProperty("Flipper Home Offset", s => new LengthResolution<sbyte, Count300>(Contract.GetFlipperHomeOffset(s)),
            value => Contract.SetFlipperHomeOffset(value.Count));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> Hopper1Offset =>
        CreateProperty("Hopper 1 Offset", s => new LengthResolution<sbyte, Count300>(Contract.GetHopper1Offset(s)),
            value => Contract.SetHopper1Offset(value.Count));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> Hopper2Offset =>
        CreateProperty("Hopper 2 Offset", s => new LengthResolution<sbyte, Count300>(Contract.GetHopper2Offset(s)),
            value => Contract.SetHopper2Offset(value.Count));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> Hopper3Offset =>
        CreateProperty("Hopper 3 Offset", s => new LengthResolution<sbyte, Count300>(Contract.GetHopper3Offset(s)),
            value => Contract.SetHopper3Offset(value.Count));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> Hopper4Offset =>
        CreateProperty("Hopper 4 Offset", s => new LengthResolution<sbyte, Count300>(Contract.GetHopper4Offset(s)),
            value => Contract.SetHopper4Offset(value.Count));

    /// <summary>
    /// Groups the four hopper offset properties by bin so that callers can reach one with
    /// GetBinValue.
    /// </summary>
    public HopperValue<IPrinterProperty<LengthResolution<sbyte, Count300>>> HopperOffsets => new(Hopper1Offset,
        Hopper2Offset, Hopper3Offset, Hopper4Offset);

    public IPrinterProperty<LengthResolution<sbyte, Count300>> PrinterSwingOffset =>
        CreateProperty("Printer Swing Offset", s => new LengthResolution<sbyte, Count300>(Contract.GetPrinterSwingOffset(s)),
            value => Contract.SetPrinterSwingOffset(value.Count));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> SwingHomeOffset =>
        CreateProperty("Swing Home Offset", s => new LengthResolution<sbyte, Count300>(Contract.GetSwingHomeOffset(s)),
            value => Contract.SetSwingHomeOffset(value.Count));

    public HopperCalibrationResult GetHopperCalibrationResult()
    {
        // Center and skew values for all four bins come from this single status read.
        var status = GetStatus();

        var centerValues = new HopperValue<sbyte>(
            Contract.GetHopper1Center(status),
            Contract.GetHopper2Center(status),
            Contract.GetHopper3Center(status),
            Contract.GetHopper4Center(status));

        var skewValues = new HopperValue<sbyte>(
            Contract.GetHopper1Skew(status),
            Contract.GetHopper2Skew(status),
            Contract.GetHopper3Skew(status),
            Contract.GetHopper4Skew(status));

        return new HopperCalibrationResult(centerValues, skewValues);
    }

    /// <summary>
    /// The enum value is cast to a byte command and sent through SafeSendByteCommandAsync, whose
    /// bool result is returned unchanged. The command methods below follow the same pattern without
    /// an argument, except RotateFlipperToAsync.
    /// </summary>
    public Task<bool> PerformRobotMovementAsync(RobotMoveCommands command)
    {
        Trace.Info($"Performing robot movement. [Command : {command}]");

        return Printer.SafeSendByteCommandAsync(Contract.PerformRobotMovement((byte)command));
    }

    public Task<bool> RotateFlipperAsync()
    {
        Trace.Info("Sending Rotate Flipper command.");

        return Printer.SafeSendByteCommandAsync(Contract.RotateFlipper());
    }

    public Task<bool> RotateFlipperToAsync(FlipperPositions position)
    {
        Trace.Info($"Sending Rotate Flipper to destination command. [Position: {position}]");
        return Printer.SafeSendByteCommandAsync(Contract.RotateFlipperTo((byte)position));
    }

    public Task<bool> SolenoidOnTestAsync()
    {
        Trace.Info("Sending Solenoid On Test command");

        return Printer.SafeSendByteCommandAsync(Contract.SolenoidOnTest());
    }

    public Task<bool> StartBinCalibrationAsync()
    {
        Trace.Info("Performing Bin calibration");

        return Printer.SafeSendByteCommandAsync(Contract.BinCalibration());
    }

    public Task<bool> StartBinEmptyCalibrationAsync()
    {
        Trace.Info("Sending Bin Empty calibration command.");

        return Printer.SafeSendByteCommandAsync(Contract.BinEmptyCalibration());
    }
}
