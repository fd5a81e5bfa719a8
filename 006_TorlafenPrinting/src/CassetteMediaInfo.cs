/*
 * Turns a cassette size and an optional hopper bin into printer settings. Both are reduced to
 * short raw kinds above the user base of 256. ChangeDevModeSettings writes them into the printer's
 * DEVMODE, while GetPaperSize and GetPaperSource look the same raw kinds up in a PrintDocument's
 * known sizes and sources. WithDescription is a separate async step that returns a copy carrying
 * the loaded hopper's description.
 */
using System;
using System.Collections.Immutable;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Printing.Interop.Winspool;

namespace Torlafen.Printing
{
	/// <summary>
	/// Represents the settings for the printing media for the Torlafen IJP Autoloader printers.
	/// </summary>
	public record CassetteMediaInfo : IMediaInfo
	{
		/// <summary>
		/// Initialize a new instance of the <see cref="CassetteMediaInfo"/> class.
		/// </summary>
		/// <param name="binToLoadFrom">The <see cref="HopperBins"/> device to load the media from, if specified; otherwise, <see langword="null"/>.</param>
		/// <param name="cassetteSize">The size of the print media.</param>
		public CassetteMediaInfo(HopperBins? binToLoadFrom, CassetteSizes cassetteSize)
		{
			BinToLoadFrom = binToLoadFrom;
			CassetteSize = cassetteSize;
		}

		/// <summary>
		/// Gets the <see cref="HopperBins"/> device to load the media from, if specified; otherwise, <see langword="null"/>.
		/// </summary>
		public HopperBins? BinToLoadFrom { get; }

		/// <summary>
		/// Gets the size of the print media.
		/// </summary>
		public CassetteSizes CassetteSize { get; }
		/// <summary>
		/// Left at its default by the constructor; only WithDescription sets it, on a with copy,
		/// because the init accessor is private.
		/// </summary>
		public HopperDescription HopperDescription { get; private init; }
		/// <summary>
		/// Changes the <see cref="DEVMODE"/> for the specified <paramref name="printerName"/> to match the media settings.
		/// </summary>
		/// <param name="printerName">The target printer name.</param>
		/// <returns>A <see cref="T:bool"/> value that indicates whether changing the print spooler was safe. The value
		/// can be <see langword="false"/> if there are any print jobs scheduled or any print jobs in the queue already.</returns>
		public bool ChangeDevModeSettings(string printerName)
		{
			using (var devModeChanger = DevModeModifier.OpenDevMode(printerName))
			{
				// First modifier - adjust the source by index.
				DEVMODE AdjustSourceIndex(DEVMODE devMode)
				{
					devMode.dmDefaultSource = GetPaperSourceIndex();
					return devMode;
				}

				// Second modifier - adjust the paper source raw kind.
				DEVMODE AdjustPaperSourceType(DEVMODE devMode)
				{
					devMode.dmPaperSize = GetPaperSizeRawKind();
					return devMode;
				}

				// Both modifiers go in one immutable array, so the source and the paper size are
				// changed in a single ChangePrinterSetting call; each modifier takes a DEVMODE and
				// returns the edited value.
				return devModeChanger.ChangePrinterSetting(ImmutableArray.Create<Func<DEVMODE, DEVMODE>>(AdjustSourceIndex, AdjustPaperSourceType));
			}
		}

		/// <summary>
		/// Returns the <see cref="PaperSize"/> that matches the media settings.
		/// </summary>
		/// <param name="paperSizes">The collection of known paper sizes.</param>
		/// <returns>A <see cref="PaperSize"/> object that is either a previously registered size from the <paramref name="paperSizes"/>
		/// parameter which matches the media settings or a new <see cref="PaperSize"/> with the media settings.</returns>
		public PaperSize GetPaperSize(PrinterSettings.PaperSizeCollection paperSizes)
		{
			int rawKind = GetPaperSizeRawKind();

			// Matching is by RawKind only, so for Size3 this looks for 259; if the driver lists no
			// such size, a new custom size of 24 by 101 is returned instead.
			return paperSizes.Cast<PaperSize>().FirstOrDefault(ps => ps.RawKind == rawKind)
			       ?? new PaperSize("Custom", 24, 101) { RawKind = rawKind };
		}

		/// <summary>
		/// Returns a source bin as a <see cref="PaperSource"/> object.
		/// </summary>
		/// <param name="paperSources">The collection of known paper sources.</param>
		/// <returns>A <see cref="PaperSource"/> object that is either a previously registered source from the <paramref name="paperSources"/>
		/// parameter which works for the media settings or a new <see cref="PaperSource"/> definition with the appropriate source bin.</returns>
		public PaperSource GetPaperSource(PrinterSettings.PaperSourceCollection paperSources)
		{
			int rawKind = GetPaperSourceIndex();

			// Same lookup by RawKind, for example 256 when no bin is set; with no match, a new
			// PaperSource with that raw kind is returned.
			return paperSources.Cast<PaperSource>().FirstOrDefault(ps => ps.RawKind == rawKind)
			       ?? new PaperSource { RawKind = rawKind };
		}

		/// <inheritdoc />
		public void ModifyPrintDocument(ref PrintDocument document)
		{
			// Both lookups use the collections of document.PrinterSettings, so the target printer
			// must already be chosen on the document before this runs.
			document.DefaultPageSettings.PaperSize = GetPaperSize(document.PrinterSettings.PaperSizes);
			document.DefaultPageSettings.PaperSource = GetPaperSource(document.PrinterSettings.PaperSources);
		}

		/// <summary>
		/// Returns a copy of the media settings with the <see cref="HopperDescription"/> read from the specified printer.
		/// </summary>
		/// <param name="printer">The printer to read the cassette style table from.</param>
		public async Task<CassetteMediaInfo> WithDescription(ICassettePrinter printer)
		{

			HopperDescription binDescription;

			// The pattern both tests for null and unwraps the bin; with no bin the media is
			// treated as manually fed and the printer is not queried at all.
			if (BinToLoadFrom is not {} binToLoadFrom)
				binDescription = HopperDescription.Parse("Manual");
			else if(await printer.AutoloaderDevice.Settings.GetCassetteStyleTableAsync().ConfigureAwait(false) is not {} styleTable)
				binDescription = HopperDescription.Parse("Unknown Style");
			else
			{
				// The style table is mapped through the device's hopper indices before the bin is
				// looked up in the result.
				var hopperIndices = printer.AutoloaderDevice.Settings.HopperIndices;
				var descriptions = styleTable.MapIndices(hopperIndices);
				binDescription = descriptions.GetBinValue(binToLoadFrom);
			}
			
			// The with expression returns a new record; this instance keeps its old
			// HopperDescription.
			return this with { HopperDescription = binDescription };
		}

		/// <summary>
		/// The paper format (PrinterSettings.PaperSize.RawKind) value.
		/// </summary>
		private short GetPaperSizeRawKind()
		{
			int rawKind = CassetteSize switch
			{
				CassetteSizes.Size2 => 2,
				CassetteSizes.Size3 => 3,
				CassetteSizes.Size4 => 4,
				_ => 1
			};

			// Example: Size3 gives 3 + 256 = 259, while Size1 and any unlisted value both fall to
			// 1 and give 257.
			return Convert.ToInt16(rawKind + 256); // DMPAPER_USER = 256 in Ext/WinDDK/4.0/Include/um/wingdi.h
		}

		/// <summary>
		/// The input tray (PrinterSettings.PaperSource.RawKind) value.
		/// </summary>
		private short GetPaperSourceIndex()
		{
			int paperSource = 256; // DMBIN_USER = 256 in Ext/WinDDK/4.0/Include/um/wingdi.h

			if (BinToLoadFrom.HasValue)
			{
				// The bin's enum value is added to the base, so a bin whose value is 2 yields 258,
				// and with no bin the result stays at 256.
				paperSource += (int)BinToLoadFrom;
			}

			return Convert.ToInt16(paperSource);
		}
	}
}
