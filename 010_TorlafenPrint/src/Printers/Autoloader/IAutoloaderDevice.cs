using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.Autoloader;

namespace Torlafen.Print
{
	/// <summary>
	/// An autoloader reached through the printer it is attached to.
	/// </summary>
	public interface IAutoloaderDevice:
		IInteractDevice, IHaveErrors, IPrinterStateManager<ForwardedAutoloaderStatus, AutoloaderByteCommand>
	{
	}
}
