
/*
 * Marks a device whose puffer settings are reached through one module property.
 */
namespace Torlafen.Print.Modules.Puffer
{
    public interface IHavePuffer : Printers.IInteractDevice, Printers.IDevice
    {
        IPufferModule PufferSettings { get; }
    }
}
