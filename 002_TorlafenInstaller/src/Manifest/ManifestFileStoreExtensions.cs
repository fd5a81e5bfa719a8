using System;
using Torlafen.WEB;

namespace Torlafen.Installer.Manifest
{
    /// <summary>
    /// Names the resources of the installer in a file store. Packages are zip files that the file
    /// store extracts to a folder of the same name.
    /// </summary>
    public static class ManifestFileStoreExtensions
    {
        private const string ManifestFile = "InstallerManifest.json";

        public static IFileStoreObject GetManifestFileObject(this IFileStore fileStore)
        {
            return fileStore.CreateFileStoreObject(ManifestFile);
        }

        public static IFileStoreObject GetDriverUpdateObject(this IFileStore fileStore, PrinterModel model, Version version)
        {
            return fileStore.CreateFileStoreObject($"Drivers/{model.ToModelString()}/{version}.zip");
        }

        public static IFileStoreObject GetSoftwareUpdateObject(this IFileStore fileStore, SoftwareTitle title, Version version)
        {
            return fileStore.CreateFileStoreObject($"Software/{title}/{version}.zip");
        }

        public static IFileStoreObject GetDotNetUpdateObject(this IFileStore fileStore, string versionString)
        {
            return fileStore.CreateFileStoreObject($"DotNet/{versionString}.zip");
        }
    }
}
