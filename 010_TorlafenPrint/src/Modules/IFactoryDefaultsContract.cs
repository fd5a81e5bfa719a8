/*
 * Builds the two factory-default commands, set and reset. Neither command takes arguments.
 */
using Optional;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Modules
{
    public interface IFactoryDefaultsContract<TCommand>
    {
        TCommand SetFactoryDefaultCommand();
        TCommand ResetFactoryDefaultCommand();
    }
}
