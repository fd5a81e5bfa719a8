/*
 * Opens the downloaded manifest file at the package's path and parses it into an
 * InstallerManifest, closing the file when parsing returns or throws.
 */
using System.IO;
using Torlafen.Installer.Manifest;
using Torlafen.WEB;

namespace Torlafen.Installer.Application.ViewModel
{
  public class ManifestFileParser : IParseManifestFile
  {
    public InstallerManifest ParseManifest(FilePackage file)
    {
      using (var stream = File.Open(file, FileMode.Open))
      {
        return InstallerManifest.FromStream(stream);
      }
    }
  }
}
