/*
 * Device type made of ITorlafenPrinter and two modules, with no state manager.
 */
using Torlafen.Print.Modules;

namespace Torlafen.Print
{
    public interface IDateCoderDevice:
        ITorlafenPrinter, IHaveCoreChip, IHaveFactoryDefaults
    {
    }
}
