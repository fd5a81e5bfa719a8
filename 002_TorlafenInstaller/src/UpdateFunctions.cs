/*
 * Finds pending updates by pairing the manifest's catalogs with what is present on the machine.
 * Drivers are matched by the driver names of print queues. Firmware is read from online printers
 * and their online autoloaders. Software is limited to installed titles. CheckForUpdates joins the
 * three lists and keeps items whose installed version is lower than the manifest version.
 */
using Microsoft.Win32;
using Torlafen.Common.Logging;
using Torlafen.Installer.Implementations;
using Torlafen.Installer.Manifest;
using Torlafen.Installer.Win32Objects;
using Torlafen.Print;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Print.Printers;
using Torlafen.Print.Registration;
using Torlafen.WEB;
using Torlafen.WEB.Locations;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Torlafen.Installer
{
    public static class UpdateFunctions
    {
        /// <summary>
        /// Uses a web file store, a tracer that discards output and the Release priority. Printers
        /// are refreshed before their collection is read so online state and firmware are current.
        /// </summary>
        public static async Task<IEnumerable<IInstallationInfo>> CheckForUpdates(IPrinterCollection printers)
        {
            ITrace trace = new NullTracer();
            var locations = new TorlafenFileStoreLocations();
            var fileStore = new FileStore(locations, trace, FileStoreTransferMode.Web);
            var priority = VersionPriority.Release;
            var registryManager = RegistryManager.WithTracing(trace.TraceSource);

            await printers.RefreshAllPrintersAsync();
            InstallerManifest manifest = await InstallerManifest.FromFileStoreAsync(fileStore);
            var printerResources = new PrinterCatalog(manifest, priority);
            var softwareResources = new SoftwareCatalog(manifest, priority, trace);

            IEnumerable<PrinterDriverInformation> driverInfo = GetDriverInstallationInfo(printerResources, registryManager.GetPrintQueueCollection());
            IEnumerable<FirmwareInformation> firmwareInfo = GetPrinterFirmwareInformation(printerResources, printers.GetCollection());
            IEnumerable<SoftwareInformation> softwareInfo = GetSoftwareInformation(softwareResources);

            IEnumerable<IInstallationInfo> allInfo = driverInfo
                .Cast<IInstallationInfo>()
                .Concat(firmwareInfo)
                .Concat(softwareInfo);

            // The filter is deferred, so GetInstalledVersion runs only when the caller enumerates
            // the result, and again on each enumeration.
            return allInfo.Where(i => i.GetInstalledVersion() < i.Version);
        }

        public static IEnumerable<PrinterDriverInformation> GetDriverInstallationInfo(
            PrinterCatalog catalog,
            MyPrintQueueCollection printQueues)
        {
            // Deferred, so Contains below re-reads the queue driver names for every catalog driver
            // checked.
            var installedDrivers = printQueues.Select(pq => pq.DriverName);
            var allDrivers = catalog.PrinterInformationCollection
                .Select(pi => pi.DriverInstallInformation)
                .Where(di => di != null);
            // Keeps only catalog drivers whose name exactly equals, with the default
            // case-sensitive string comparison, the driver of some existing print queue.
            return allDrivers.Where(d => installedDrivers.Contains(d.InstalledDriverInfo.DriverName));
        }

        public static IEnumerable<FirmwareInformation> GetPrinterFirmwareInformation(
            PrinterCatalog catalog,
            IEnumerable<ITorlafenPrinter> printers)
        {
            var results = Enumerable.Empty<FirmwareInformation>();
            // Offline printers contribute no firmware entries at all.
            var online = printers.Where(p => p.IsOnline);
            foreach (ITorlafenPrinter printer in online)
            {
                var printerInformation = catalog.FromPrinter(printer);
                PrinterFirmwareDisambiguation disambiguation = PrinterFirmwareDisambiguation.PrinterDisambiguation(
                        printer,
                        printerInformation.Model,
                        printerInformation.PrinterManifestEntry,
                        printerInformation.Priority);
                results = results.Concat(disambiguation.FirmwareCollection);

                // The autoloader is checked only for cassette printers whose autoloader device is
                // itself online.
                if (printer is ICassettePrinter cassettePrinter && cassettePrinter.AutoloaderDevice.IsOnline)
                {
                    ICoreChip firmware = cassettePrinter.AutoloaderDevice.CoreFirmware;
                    // Uses the ordinal, case-sensitive string Contains. A code name containing
                    // "EVO" selects AutoLoaderEvo, while one containing only "Evo" falls to
                    // AutoLoader.
                    PrinterModel model = cassettePrinter.AutoloaderDevice.CodeName.Contains("EVO")
                        ? PrinterModel.AutoLoaderEvo
                        : PrinterModel.AutoLoader;
                    var acPrinterInformation = catalog.FromModel(model);
                    PrinterFirmwareDisambiguation acDisambiguation = PrinterFirmwareDisambiguation.AutoloaderDisambiguation(
                            cassettePrinter,
                            model,
                            acPrinterInformation.PrinterManifestEntry,
                            acPrinterInformation.Priority);
                    results = results.Concat(acDisambiguation.FirmwareCollection);
                }
            }

            return results;
        }

        public static IEnumerable<SoftwareInformation> GetSoftwareInformation(SoftwareCatalog catalog)
        {
            // Titles that are in the catalog but not installed are left out, so they are never
            // offered as updates.
            return catalog.SoftwareInformationCollection.Where(s => s.CurrentInstallation.GetIsInstalled());
        }
    }
}
