using Torlafen.Installer.Manifest;
using Torlafen.WEB;

namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// Reads a received manifest file.
    /// </summary>
    public interface IParseManifestFile
    {
        InstallerManifest ParseManifest(FilePackage file);
    }
}
