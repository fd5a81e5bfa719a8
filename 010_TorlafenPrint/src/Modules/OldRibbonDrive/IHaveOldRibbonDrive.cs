
/*
 * Marks a device whose old ribbon drive readings are reached through one module property.
 */
namespace Torlafen.Print.Modules.OldRibbonDrive
{
    public interface IHaveOldRibbonDrive : Printers.IInteractDevice, Printers.IDevice
    {
        IOldRibbonDriveModule OldRibbonDrive { get; }

    }
}
