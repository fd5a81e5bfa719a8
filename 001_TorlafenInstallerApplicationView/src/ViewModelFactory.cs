/*
 * Builds, on request through IPageFactory, the selection and component pages and the installation
 * info that the flow view model uses, handing each the trace given to the constructor.
 */
using Torlafen.Common.Logging;
using Torlafen.Installer.Manifest;

namespace Torlafen.Installer.Application.ViewModel
{
  public class ViewModelFactory : IPageFactory
  {
    public ViewModelFactory(ITrace trace)
    {
      Trace = trace;
    }

    public ITrace Trace { get; }

    public ISelectPrinters NewSelectPrinters(System.Collections.Generic.IEnumerable<PrinterModel> modelSelection, INavigatePages pages)
    {
      return new SelectPrinterViewModel(modelSelection, pages, Trace);
    }

    public ISelectComponentsForPrinter NewSelectComponentsForPrinter(IPrinterInstallationInfo info, INavigatePages pages)
    {
      return new ChooseComponentsViewModel(info, Trace, pages);
    }

    public IPrinterInstallationInfo NewInstallationInfo(PrinterModel model, VersionPriority priority, InstallerManifest manifest)
    {
      // The software and printer catalogs are built from the same manifest and priority, so both
      // describe one manifest.
      return new PrinterInstallationInfo(model, new SoftwareCatalog(manifest, priority, Trace), new PrinterCatalog(manifest, priority), Trace);
    }
  }
}
