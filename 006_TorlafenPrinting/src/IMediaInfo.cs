/*
 * The one step that cassette and slide media share: setting up a print document for the media.
 */
using System.Drawing.Printing;

namespace Torlafen.Printing
{
	/// <summary>
	/// Represents the settings for the printing media of a Torlafen Autoloader printer.
	/// </summary>
	public interface IMediaInfo
	{
		/// <summary>
		/// Changes the page settings of the <paramref name="document"/> to match the media settings.
		/// </summary>
		/// <param name="document">The print document to change.</param>
		void ModifyPrintDocument(ref PrintDocument document);
	}
}
