/*
 * Declares builders for user and factory alignment commands: cutter, horizontal, present and
 * top-of-form offsets. Each one takes an int, while IAlignmentStatus reports user offsets as sbyte
 * and factory offsets as ushort.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
	internal interface IAlignmentCommands
	{
		IPrinterCommand CutterOffset(int cutterOffset);
		IPrinterCommand FactoryCutterOffset(int cutterOffset);
		IPrinterCommand FactoryHorizontalOffset(int horizontalOffset);
		IPrinterCommand FactoryPresentOffset(int presentOffset);
		IPrinterCommand FactoryTopOfFormOffset(int topOfFormOffset);
		IPrinterCommand HorizontalOffset(int horizontalOffset);
		IPrinterCommand PresentOffset(int presentOffset);
		IPrinterCommand TopOfFormOffset(int topOfFormOffset);
	}
}
