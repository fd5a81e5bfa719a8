using Torlafen.Print.Printers.EatDataMode;
using Torlafen.Print.Printers.EatDataMode.VirtualParameters;

namespace Torlafen.Print.Modules.EatDataMode
{
    public interface IEatDataPrinter : Printers.IInteractDevice, Printers.IDevice
    {
        IEatDataModule EatData { get; }
    }

}
