
/*
 * Marks a device that carries an eat-data module alongside the interaction and device members.
 */
namespace Torlafen.Print.Modules.EatDataMode
{
    public interface IEatDataPrinter : Printers.IInteractDevice, Printers.IDevice
    {
        IEatDataModule EatData { get; }
    }

}
