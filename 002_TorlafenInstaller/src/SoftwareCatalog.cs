/*
 * Builds the catalog of installable software titles from the manifest. Each entry whose name
 * matches a SoftwareTitle name becomes a SoftwareInformation, which pairs the manifest data with
 * where to find the installed program and how to read its version. Entries that match no title are
 * skipped, and lookups go through FromTitle.
 */
using System.Collections.Generic;
using System.Linq;
using Torlafen.Installer.Implementations;
using Torlafen.Installer.Manifest;
using Torlafen.Print;

namespace Torlafen.Installer {

    public class SoftwareCatalog {

        /// <summary>
        /// Vendor names passed to InstalledSoftwareInfo by the titles that use them.
        /// </summary>
        private const string SyranexVendor = "Syranex Worldwide";
        private const string DrariLioVendor = "DrariLio";
        private const string TorlafenVendor = "Torlafen Technology";
        private const string SakuraVendor = "SmartWrite";
        private const string ElveLixVendor = "ElveLix iColor Technology";

        public SoftwareCatalog(InstallerManifest manifest, VersionPriority priority, Torlafen.Common.Logging.ITrace trace) {
            // Priority is set before parsing because GetSoftwareInfo reads it for every entry;
            // swapping these lines would give every title the default priority.
            Priority = priority;
            SoftwareInformationCollection = ParseCatalogFromManifest(manifest, trace);
        }

        /// <summary>
        /// Maps a title to a fixed install description: vendor, display name, executable name, and
        /// whether its version comes from the product or the file version field. Some titles share
        /// one description, such as Updater and VendorUpdater. A title with no arm throws
        /// NotImplementedException, so a new SoftwareTitle member that appears in the manifest
        /// needs an arm here, or catalog construction fails.
        /// </summary>
        private SoftwareInformation GetSoftwareInfo(Manifest.SoftwareManifestEntry manifestEntry, SoftwareTitle title, Torlafen.Common.Logging.ITrace trace) {
            var installInfo = title switch {
                SoftwareTitle.PrintHub => new InstalledSoftwareInfo(true, TorlafenVendor, "Torlafen PrintHub", "TorlafenPrintHub.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.Snap => new InstalledSoftwareInfo(true, TorlafenVendor, "Torlafen SNAP", "TorlafenSnap.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.Updater or SoftwareTitle.VendorUpdater => new InstalledSoftwareInfo(true, TorlafenVendor, "Torlafen Updater", "TorlafenUpdater.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.PTCreate => new InstalledSoftwareInfo(false, TorlafenVendor, "PTCreate", "PTCreate.exe", FileVersionParsingMethod.FileVersion, trace),
                SoftwareTitle.PTCreatePro => new InstalledSoftwareInfo(false, TorlafenVendor, "PTCreate Pro", "PTCreate Pro.exe", FileVersionParsingMethod.FileVersion, trace),
                SoftwareTitle.PTLab => new InstalledSoftwareInfo(true, "PTI", "PTLab", "PTLab.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.PTTemplate => new InstalledSoftwareInfo(true, "PTI", "PTTemplate", "PTTemplate.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.ElveLixPrintHub => new InstalledSoftwareInfo(true, ElveLixVendor, "ElveLix iColor PrintHub", "ElveLixPrintHub.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.ElveLixUpdater => new InstalledSoftwareInfo(true, ElveLixVendor, "ElveLix iColor Updater", "ElveLixUpdater.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.CustomCut => new InstalledSoftwareInfo(false, ElveLixVendor, "CustomCUT", "IColor CustomCUT.exe", FileVersionParsingMethod.FileVersion, trace),
                SoftwareTitle.SyranexPrintHub or SoftwareTitle.Syranex => new InstalledSoftwareInfo(true, SyranexVendor, "Syranex PrintHub", "SyranexPrintHub.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.SyranexUpdater => new InstalledSoftwareInfo(true, SyranexVendor, "Syranex Updater", "SyranexUpdater.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.HTPrintManage => new InstalledSoftwareInfo(true, DrariLioVendor, "HT PrintManage", "HTPrintManage.exe", FileVersionParsingMethod.ProductVersion, trace),
                SoftwareTitle.HTUpdater => new InstalledSoftwareInfo(true, DrariLioVendor, "HT Updater", "HTUpdater.exe", FileVersionParsingMethod.ProductVersion, trace),
                _ => throw new System.NotImplementedException(),
            };

            return new SoftwareInformation(title, this.Priority, manifestEntry, installInfo);
        }

        /// <summary>
        /// Returns the first match or null; duplicate manifest entries stay in the collection, but
        /// only the first one is ever found here.
        /// </summary>
        public SoftwareInformation FromTitle(SoftwareTitle title) {
            return SoftwareInformationCollection.FirstOrDefault(s => s.Title == title);
        }

        public IEnumerable<SoftwareInformation> SoftwareInformationCollection {
            get;
        }
        private VersionPriority Priority { get; }

        /// <summary>
        /// Name matching is exact and case-sensitive, and the name list is built once so every
        /// entry is checked against the same list.
        /// </summary>
        private IEnumerable<SoftwareInformation> ParseCatalogFromManifest(InstallerManifest manifest, Torlafen.Common.Logging.ITrace trace) {
            var tempCollection = new List<SoftwareInformation>();
            var printerEnum = Common.Utilities.EnumUtil.ToEnumerable<SoftwareTitle>().Select(m => m.ToString()).ToList();

            // The result keeps the manifest's entry order, which decides which duplicate FromTitle
            // returns.
            foreach (var software in manifest.Software.Entries) {
                if (!printerEnum.Contains(software.Name)) {
                    continue;
                }

                var printerTitle = (SoftwareTitle)System.Enum.Parse(typeof(SoftwareTitle), software.Name);
                tempCollection.Add(GetSoftwareInfo(software, printerTitle, trace));
            }

            return tempCollection;
        }
    }
}
