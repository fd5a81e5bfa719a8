/*
 * Reports whether loop creation is enabled, the setting made through ILoopUnwinderCommands.
 */
namespace Torlafen.Print.Connection.Status
{
    internal interface ILoopUnwinderStatus
    {
        bool EnableLoopCreation { get; }
    }
}
