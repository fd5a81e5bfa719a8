using System.Collections.Generic;
using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.Registration.PredicatedObject;

namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// What is installed for one printer model: its driver, its software titles and how the
    /// printer is found once connected.
    /// </summary>
    public interface IPrinterInstallationInfo
    {
        PrinterModel Model { get; }

        PrinterDriverInformation DriverComponent { get; }

        IEnumerable<SoftwareInformation> SoftwareComponents { get; }

        bool HasBartender { get; }

        bool HasEthernet { get; }

        PredicateAttributedObject<IDeviceFactory> Registration { get; }

        PTCreateVersion SelectedPTCreateVersion { get; set; }

        Task<ITorlafenPrinter> GetInstalledPrintersAsync();
    }
}
