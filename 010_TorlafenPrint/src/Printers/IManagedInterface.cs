using Torlafen.Print.DeviceInterface;

namespace Torlafen.Print.Printers {
    /// <summary>
    /// A device's status cache and command channel: what ManagedStatusConnection gives each printer and module.
    /// </summary>
    public interface IManagedInterface<TStatus, TCommand> : IInteractionInterface<TCommand>, IReadState<TStatus> {
    }
}
