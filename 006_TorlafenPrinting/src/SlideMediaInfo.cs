/*
 * Sets a print document to one fixed custom page size for slides, leaving the paper source and
 * driver settings unchanged.
 */
using System.Collections.Immutable;
using System.Drawing.Printing;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Printing.Interop.Winspool;

namespace Torlafen.Printing
{
	/// <summary>
	/// Represents the settings for the printing media for the Torlafen IJP Autoloader printers.
	/// </summary>
	public record SlideMediaInfo : IMediaInfo
	{
		/// <summary>
		/// Returns the <see cref="PaperSize"/> that matches the media settings.
		/// </summary>
		/// <returns>A new <see cref="PaperSize"/> with the media settings.</returns>
		public PaperSize GetPaperSize() => 
			new PaperSize("Custom", 87, 67){ RawKind = 256 }; // DMPAPER_USER = 256 in Ext/WinDDK/4.0/Include/um/wingdi.h

		/// <inheritdoc />
		public void ModifyPrintDocument(ref PrintDocument document)
		{
			// Unlike the cassette case, no lookup in the printer's known sizes is done; RawKind is
			// set directly to the user base.
			document.DefaultPageSettings.PaperSize = GetPaperSize();
		}
	}
}
