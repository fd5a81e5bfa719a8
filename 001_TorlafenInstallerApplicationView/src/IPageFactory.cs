using System.Collections.Generic;
using Torlafen.Installer.Manifest;

namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// Creates the printer selection and component pages and the installation info of a model.
    /// </summary>
    public interface IPageFactory
    {
        ISelectPrinters NewSelectPrinters(IEnumerable<PrinterModel> modelSelection, INavigatePages pages);

        ISelectComponentsForPrinter NewSelectComponentsForPrinter(IPrinterInstallationInfo info, INavigatePages pages);

        IPrinterInstallationInfo NewInstallationInfo(PrinterModel model, VersionPriority priority, InstallerManifest manifest);
    }
}
