/*
 * Adds a ribbon module to the Torlafen printer interface.
 */
namespace Torlafen.Print.Modules.Ribbon
{
    public interface IRibbonPrinter : ITorlafenPrinter
    {
        IRibbonModule Ribbon { get; }
    }
}
