namespace Torlafen.Installer.Manifest
{
    /// <summary>
    /// A printer in the manifest. CodeName matches a PrinterModel; Driver is null for a printer
    /// without a driver package.
    /// </summary>
    public class PrinterManifestEntry
    {
        public string CodeName { get; set; }

        public string HardwareID { get; set; }

        public VersionEntry Driver { get; set; }

        public VersionEntry HC11 { get; set; }

        public VersionEntry PGA { get; set; }

        public VersionEntry STM32 { get; set; }
    }
}
