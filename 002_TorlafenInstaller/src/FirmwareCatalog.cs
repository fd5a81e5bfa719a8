/*
 * Turns manifest printer entries into per-model catalog objects and builds their driver and
 * firmware install descriptions. PrinterCatalog keeps only entries whose code name matches a
 * PrinterModel name, and it maps a connected printer back to one of them. DeviceDriverInformation
 * compares the manifest driver version with the newest version in the driver store.
 * PrinterFirmwareDisambiguation groups the per-chip firmware descriptions for a printer or its
 * cassette unit.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Torlafen.Installer.Manifest;
using Torlafen.Print;

namespace Torlafen.Installer {

    #region Classes
    public class PrinterCatalog {

        public PrinterCatalog(InstallerManifest manifest, VersionPriority priority) {
            if (manifest == null) {
                throw new System.ArgumentNullException(nameof(manifest));
            }

            var tempCollection = new List<PrinterInformation>();
            var printerEnum = Common.Utilities.EnumUtil.ToEnumerable<PrinterModel>().Select(m => m.ToString());

            foreach (var printer in manifest.Printers) {
                // Matching is an exact, case-sensitive comparison of enum names, so entries with
                // unknown code names are dropped silently instead of failing Enum.Parse below.
                if (printerEnum.Contains(printer.CodeName)) {
                    var model = (PrinterModel)Enum.Parse(typeof(PrinterModel), printer.CodeName);
                    tempCollection.Add(new PrinterInformation(model, priority, printer));
                }
            }

            PrinterInformationCollection = tempCollection;
        }

        public IEnumerable<PrinterInformation> PrinterInformationCollection {
            get;
        }

        /// <summary>
        /// The code name is parsed first, which throws for unknown names. Some parsed models are
        /// then remapped to the model the catalog uses: for example, a Slide whose product code is
        /// 'r' becomes SlideR and any other Slide becomes Slider. The result is null when the final
        /// model has no catalog entry.
        /// </summary>
        public PrinterInformation FromPrinter(ITorlafenPrinter printer) {
            var model = PrinterModelExtensions.Parse(printer.CodeName);
            switch (model) {
                case PrinterModel.CLPv8:
                    model = PrinterModel.Catalyst;
                    break;
                case PrinterModel.Slide:
                    model = printer.DeviceInfo.ProductCode == 'r'
                        ? PrinterModel.SlideR
                        : PrinterModel.Slider;
                    break;
            }

            return FromModel(model);
        }

        /// <summary>
        /// Returns the first entry for this model, or null if the manifest had none.
        /// </summary>
        public PrinterInformation FromModel(PrinterModel model) {
            return PrinterInformationCollection.FirstOrDefault(m => m.Model == model);
        }
    }

    public class DeviceDriverInformation : IInstallationInfo {

        public DeviceDriverInformation(string hardwareId, PrinterModel model, VersionEntry driverVersionEntry, VersionPriority priority) {
            HardwareID = hardwareId;
            this.Model = model;
            InstalledDriverInfo = model.GetDriverInfo();
            ManifestEntry = driverVersionEntry;
            // Priority must be assigned before the next line, because IsUpToDate reads Version,
            // which resolves the manifest entry through Priority.
            this.Priority = priority;
            ShouldInstall = !this.IsUpToDate();
        }

        public VersionEntry ManifestEntry { get; }
        public bool ShouldInstall { get; set; }
        public Version Version => ManifestEntry.GetVersion(Priority);

        /// <summary>
        /// Takes the highest version in the driver store. With no store entries, Max returns null,
        /// which IsUpToDate treats as 0.0.0, so any positive manifest version marks the driver for
        /// install.
        /// </summary>
        public Version GetInstalledVersion() {
            return InstalledDriverInfo.GetDriverStoreVersions().Select(d => d.Version).Max();
        }

        public string HardwareID { get; }
        public Torlafen.Print.Modules.IDriverInfo InstalledDriverInfo { get; }
        public PrinterModel Model { get; }

        private VersionPriority Priority { get; }
    }

    public class PrinterFirmwareDisambiguation {

        /// <summary>
        /// Builds HC11 and PGA descriptions for every printer; STM32 is added only when the printer
        /// exposes an interface chip, otherwise it stays null.
        /// </summary>
        public static PrinterFirmwareDisambiguation PrinterDisambiguation(ITorlafenPrinter printer, PrinterModel model, PrinterManifestEntry manifestEntry, VersionPriority priority) {
            var stm32Info = printer is Print.Modules.IHaveInterfaceChip ?
                new FirmwareInformation(manifestEntry.STM32, model, new FirmwareVersionChecker(printer, FirmwareUpdateTypes.STM32)) : null;

            return new PrinterFirmwareDisambiguation(
                new FirmwareInformation(manifestEntry.HC11, model, new FirmwareVersionChecker(printer, FirmwareUpdateTypes.HC11)),
                new FirmwareInformation(manifestEntry.PGA, model, new FirmwareVersionChecker(printer, FirmwareUpdateTypes.PGA)),
                stm32Info);
        }

        /// <summary>
        /// Like PrinterDisambiguation, but the checkers query the autoloader at cassette level, and
        /// there is never an STM32 entry.
        /// </summary>
        public static PrinterFirmwareDisambiguation AutoloaderDisambiguation(Print.Modules.Autoloader.ICassettePrinter printer, PrinterModel autoloaderModel, PrinterManifestEntry manifestEntry, VersionPriority priority) {
            return new PrinterFirmwareDisambiguation(
                new FirmwareInformation(manifestEntry.HC11, autoloaderModel, new FirmwareVersionChecker(printer, FirmwareUpdateTypes.HC11, DeviceLevel.Cassette)),
                new FirmwareInformation(manifestEntry.PGA, autoloaderModel, new FirmwareVersionChecker(printer, FirmwareUpdateTypes.PGA, DeviceLevel.Cassette)),
                null);
        }

        public PrinterFirmwareDisambiguation(FirmwareInformation hc11, FirmwareInformation pga, FirmwareInformation stm32) {
            Hc11Information = hc11;
            PgaInformation = pga;
            Stm32Information = stm32;
            // Nulls are filtered out, so for the two factories FirmwareCollection holds two
            // entries for an autoloader or for a printer without an interface chip, and three
            // otherwise.
            FirmwareCollection = new[] { hc11, pga, stm32 }.Where(p => p != null).ToImmutableArray();
        }

        public FirmwareInformation Hc11Information {
            get;
        }

        public FirmwareInformation PgaInformation {
            get;
        }

        public FirmwareInformation Stm32Information {
            get;
        }

        public IEnumerable<FirmwareInformation> FirmwareCollection {
            get;
        }
    }

    #endregion
}
