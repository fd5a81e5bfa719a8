/*
 * A printer that offers both ribbon features and an autoloader module.
 */
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Print.Modules.Ribbon;

namespace Torlafen.Print.Modules.Autoloader
{
	public interface IAutoloaderPrinter : IRibbonPrinter, ITorlafenPrinter
	{
		IAutoloaderModule Autoloader { get; }
	}
}
