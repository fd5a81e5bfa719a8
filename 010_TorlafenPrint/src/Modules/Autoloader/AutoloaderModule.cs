/*
 * Exposes an autoloader robot's state, hopper bins and settings as properties read from the
 * printer's status and written back through contract commands. Most getters call GetStatus and let
 * Contract pick the relevant field. Hopper type descriptions live in flash pages 2 and 3:
 * GetHopperTypeInfoAsync reads and caches them in HopperTypeCache, and SetHopperTypeStringsInFlash
 * writes them and invalidates that cache so the next read goes back to flash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Common.Utilities;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.Primitives;
using Torlafen.Print.Primitives.IntegerResolution.Granularity;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Modules.Autoloader
{
	public class AutoloaderModule<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IAutoloaderModule
		where TStatus : struct
		where TCommand : IPrinterCommand
	{
		public AutoloaderModule(IAutoloaderContract<TStatus, TCommand> contract, IArbitraryFlashPage flashPage, CachedStatePrinter<TStatus, TCommand> printer, ITrace trace) : base(printer, trace)
		{
			Contract = contract;
			FlashPage = flashPage;
			HopperTypeCache = new PrinterOnlineCacheValidation<HopperTypes>(Printer);
		}

		public IAutoloaderContract<TStatus, TCommand> Contract { get; }
		public IArbitraryFlashPage FlashPage { get; }

		/// <summary>
		/// Wraps the raw timer byte from status; writing sends the same raw count back, so the byte
		/// round-trips unchanged.
		/// </summary>
		public IPrinterProperty<TimeResolution<byte, Count50>> AutoLoadDelay => CreateProperty(
			"Auto Load Delay",
			status => new TimeResolution<byte, Count50>( Contract.CassetteLoadTimer(status) ),
			value => Contract.SetCassetteLoadTimer(value.Count));

		/// <summary>
		/// Convert.ToByte takes the enum's underlying value and throws if it exceeds 255.
		/// </summary>
		public IPrinterProperty<CassetteLoadModes> CassetteLoadMode => CreateProperty(
			"Cassette Load Mode",
			status => (CassetteLoadModes)Contract.CassetteLoadMode(status),
			value => Contract.SetCassetteLoadMode(Convert.ToByte(value)));

		public HopperBins CurrentHopperBin {
			get
			{
				// Mask off the Sp Head Lifter state
				var rawHopperBin = Contract.RobotArmStatus(GetStatus()) & ~0x80;
				// Example: raw 0x82 masks to 0x02 and gives Bin2. Zero or any value above 4 falls
				// to the default, so an unrecognised reading reports Bin1.
				switch (rawHopperBin)
				{
					case 0x01: return HopperBins.Bin1;
					case 0x02: return HopperBins.Bin2;
					case 0x03: return HopperBins.Bin3;
					case 0x04: return HopperBins.Bin4;
					default: return HopperBins.Bin1;
				}
			}
		}
		public int CurrentHopperCount => HopperInfo.GetHopperCount(CurrentHopperBin);
		public int CurrentHopperPercentRemaining => HopperInfo.GetHopperPercentRemaining(CurrentHopperBin);
		public HopperValue<byte> HopperIndices => HopperTypeIndices.Value;
		public HopperCounts HopperInfo
		{
			get
			{
				var status = GetStatus();
				return new HopperCounts(
					Contract.RobotBin1Count(status),
					Contract.RobotBin2Count(status),
					Contract.RobotBin3Count(status),
					Contract.RobotBin4Count(status));
			}
		}
		/// <summary>
		/// A robot in the Unknown state still counts as attached; only the 'X' code marks it
		/// disconnected.
		/// </summary>
		public bool IsAutoLoaderAttached => Printer.IsOnline && RobotState != RobotStates.Disconnected;
		#region IPrinterProperty<DisplayString> RobotDisplayString
		/// <summary>
		/// Kept as a field because RobotDisplayString builds a new property object on every access,
		/// and those objects need one shared cache.
		/// </summary>
		private StateCache<DisplayString> RobotDisplayStringCache { get; } = new StateCache<DisplayString>();
		public IPrinterProperty<DisplayString> RobotDisplayString => 
			new LocallyTrackedProperty<TCommand, DisplayString>(
				"Robot Display String",
				RobotDisplayStringCache,
				Printer,
				displayString =>
				{
					var byteSequence = new ByteSequence(Encoding.ASCII.GetBytes(displayString.Value));
					return Contract.SetRobotDisplay(byteSequence);
				},
				Trace);
		#endregion IPrinterProperty<DisplayString> RobotDisplayString
		/// <summary>
		/// While the robot reads as disconnected, the status error field is not consulted and None
		/// is reported.
		/// </summary>
		public RobotErrors RobotError => RobotState == RobotStates.Disconnected ? RobotErrors.None : (RobotErrors)Contract.RobotErrors(GetStatus()).CoallesceFlags();

		#region IPrinterProperty<TState> RobotState
		public RobotStates RobotState
		{
			get
			{
				var state = Contract.RobotStatus(GetStatus());
				switch (state)
				{
					case 'I': return RobotStates.Idle;
					case 'B': return RobotStates.Busy;
					case 'P': return RobotStates.Paused;
					case 'X': return RobotStates.Disconnected;
					default: return RobotStates.Unknown;
				}
			}
		}
		#endregion IPrinterProperty<TState> RobotState
		public RobotVersion RobotVersion
		{
			get
			{
				// Returns null rather than parsing version fields when no robot is attached.
				if(false == IsAutoLoaderAttached) return null;

				var status = GetStatus();
				var version = new string(Contract.RobotVersionAndDate(status));
				var checksum = new string(Contract.RobotChecksum(status));
				var flipper = new string(Contract.RobotFlipperVersion(status));

				// Characters 0-3 hold the version and 5-14 the date, whose ten characters match
				// the MM/dd/yyyy pattern; the checksum comes from its own status field.
				var formattedVersion = ChecksumDatedVersion.ParseString(
					version.MaybeSubstring(0, 4),
					version.MaybeSubstring(5, 10),
					checksum,
					"MM/dd/yyyy");

				// The flipper packs everything in one field: version at 0-3, an eight-character
				// date at 5-12 matching MMddyyyy, checksum at 13-16.
				var formattedFlipper = ChecksumDatedVersion.ParseString(
					flipper.MaybeSubstring(0, 4),
					flipper.MaybeSubstring(5, 8),
					flipper.MaybeSubstring(13, 4),
					"MMddyyyy");

				return new RobotVersion(
					formattedVersion,
					Contract.RobotPgaVersion(status),
					formattedFlipper,
					new string(Contract.RobotDisplayVersion(status) ?? new char[0]));
			}
		}
		/// <summary>
		/// Reads the cassette type index assigned to each of the four bins; writing sends all four
		/// in one command.
		/// </summary>
		private IPrinterProperty<HopperValue<byte>> HopperTypeIndices => CreateProperty(
			"Hopper Type Indices",
			status => new HopperValue<byte>(
				Contract.RobotBin1StringNo(status),
				Contract.RobotBin2StringNo(status),
				Contract.RobotBin3StringNo(status),
				Contract.RobotBin4StringNo(status)),
			value => Contract.SetHopperTypes(
				value.Bin1,
				value.Bin2,
				value.Bin3,
				value.Bin4));

		/// <summary>
		/// Sums the counts of every bin whose type index equals cassetteType, rebuilding HopperInfo
		/// per bin. Example: indices (1,2,1,3) with counts (10,5,7,0) give 17 for type 1.
		/// </summary>
		public int NumberOfCassettesRemaining(byte cassetteType) => BinsWithCassetteType(HopperIndices, cassetteType)
			.Select(b => HopperInfo.GetHopperCount(b))
			.Select(b => Convert.ToInt32(b))
			.Sum();

		public Task<bool> RestoreAutoloaderDefaults() => Printer.SendByteCommandAsync(Contract.RestoreAutoloaderDefaults());

		public PrinterOnlineCacheValidation<HopperTypes> HopperTypeCache { get; }

		public async Task<HopperTypes> GetHopperTypeInfoAsync()
		{
			if(HopperTypeCache.IsCacheValid) return HopperTypeCache.CachedValue;

			try
			{
				Trace.Info("Hopper type information was invalid. Gathering from flash page.");
				var descriptions = await GetHopperTypeStringsFromFlash().ConfigureAwait(false);
				HopperTypeCache.UpdateCache(new HopperTypes(HopperTypeIndices, descriptions, Trace));
				return HopperTypeCache.CachedValue;
			}
			catch (Exception e)
			{
				// Any failure, including one during the flash read, is logged and yields null
				// instead of throwing.
				Trace.Error(e.Handled("Failed to get new Hopper Type information."));
				return null;
			}
		}

		private async Task<IEnumerable<HopperDescription>> GetHopperTypeStringsFromFlash()
		{
			Trace.Info("Gathering Flash Page 2 for Hopper type descriptions");
			// Page data of 12 bytes or fewer leaves the slice empty and Last below throws; the
			// caller's catch turns that into null.
			var page2Data = await FlashPage.GetFlashPageAsync(2, false).ConfigureAwait(false);
			// A null page means the read failed, and null is returned as the description list.
			if (page2Data == null)
			{
				Trace.Warning("Could not get flash page 2 bytes to read Hopper Strings");
				return null;
			}

			// Flash page 2 contains Hopper types, bytes 12-267
			var hopperTypeData = page2Data.Skip(12).Take(256);

			// Page 2 filled up to byte 268 and didn't have time to cap off
			  // So the final byte won't be a 0xFF byte, which indicates more data on page 3
			if (hopperTypeData.Last() != 0xff)
			{
				// Example: a serialization of exactly 256 bytes leaves no 0xFF at page 2's end, so
				// page 3 is read, but it holds only padding that the filter below drops.
				Trace.Info("Hopper string data spills to page 3. Gathering Page 3 data.");
				var page3Data = await FlashPage.GetFlashPageAsync(3, false).ConfigureAwait(false);
				if (page3Data == null)
				{
					Trace.Warning("Could not get flash page 3 bytes to read Hopper strings");
					return null;
				}
				// Actually page 3 data begins at byte 12
				hopperTypeData = hopperTypeData.Concat(page3Data.Skip(12).Take(256));
			}

			// Every 0xFF byte is dropped, padding and terminator alike, before the rest is decoded
			// as ASCII and deserialized.
			var serializedData = Encoding.ASCII.GetString(hopperTypeData.Where(b => b != 0xff).ToArray());
			Trace.Info($"Received serialized data for Hopper Strings. [Data: {serializedData}]");
			return serializedData.DeserializeHopperDescriptions();
		}

		public async Task<bool> SetHopperTypeStringsInFlash(IEnumerable<HopperDescription> hopperDescriptions)
		{
			// Only the first 512 bytes are stored, 256 per page, each short page padded with 0xFF.
			// Example: 300 bytes put 256 on page 2 and 44 plus 212 padding on page 3.
			var serialized = hopperDescriptions.SerializeHopperDescriptions();
			var hopperBytes = Encoding.ASCII.GetBytes(serialized);

			// Page 2 has 256 Bytes of hopper data, we need to pad it
			var hopperBytesPage2 = new ByteSequence(hopperBytes.Take(0x100)).PadTo(0x100, 0xff);
			var hopperBytesPage3 = new ByteSequence(hopperBytes.Skip(0x100).Take(0x100)).PadTo(0x100, 0xff);
			try
			{
				// Page 3 is written only after page 2 succeeds, and the cache is invalidated only
				// when both succeed.
				var success = await FlashPage.SetFlashPageAsync(2, new ByteSequence(hopperBytesPage2)).ConfigureAwait(false);

				if(success)
					success = await FlashPage.SetFlashPageAsync(3, new ByteSequence(hopperBytesPage3)).ConfigureAwait(false);

				// It's changed on the printer, so the PrinterOnlineCacheValidation doesn't know
				  // We're going to invalidate the existing cache
				if (success) HopperTypeCache.InvalidateCache();
				return success;
			}
			catch (Exception ex)
			{
				Trace.Error(ex.Handled("Sending Hopper Strings: "));
				return false;
			}
		}

		internal static IEnumerable<HopperBins> BinsWithCassetteType(HopperValue<byte> indices, byte cassetteType) =>
			EnumUtil.ToEnumerable<HopperBins>().Where(b => indices.GetBinValue(b) == cassetteType);
	}
}
