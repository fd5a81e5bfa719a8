/*
 * Exposes the name of the port a connection uses.
 */
namespace Torlafen.Print {
    public interface IPortInfo {
        string PortName { get; }
    }
}
