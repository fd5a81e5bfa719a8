/*
 * Represents one device's folder under the hot folder root at root/class/instance, with every
 * slash in the URIs replaced by an underscore. It finds clients either by subdirectory name or by
 * the base name of each *.json manifest directly in the folder. Both ways build client directories
 * from the name alone, without checking that they exist.
 */
using Torlafen.Print.Printers;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Torlafen.Print.Connections.HotFolder  {
  public class HotFolderDeviceDirectory : SpecialDirectory {
    public string ClassUri { get; }
    public string InstanceUri { get; }
    public HotFolderRootDirectory Parent { get; }
    public HotFolderDeviceDirectory(HotFolderRootDirectory parent, string classUri, string instanceUri) 
      : base(Path.Combine(parent.Location, classUri.Replace('/', '_'), instanceUri.Replace('/', '_'))) {
      Parent = parent;
      ClassUri = classUri;
      InstanceUri = instanceUri;
    }
    public static HotFolderDeviceDirectory FromRoot(HotFolderRootDirectory root, IDevice device) {
      return root.GetDeviceDirectory(device);
    }
    public HotFolderClientDirectory CreateClient(string clientName) {
      return new HotFolderClientDirectory(this, clientName);
    }
    public IEnumerable<HotFolderClientDirectory> GetClientsByDirectory() {
      return Directory.EnumerateDirectories(Location).Select(path => {
        var dirInfo = new DirectoryInfo(path);
        return new HotFolderClientDirectory(this, dirInfo.Name);
      });
    }
    public IReadOnlyList<HotFolderClientDirectory> GetClientsByManifest() {
      // The result is turned into an array, so the folder is read once per call;
      // GetClientsByDirectory stays lazy and reads the folder only when iterated.
      return Directory.EnumerateFiles(Location, "*.json").Select(path => {
        var manifestName = Path.GetFileNameWithoutExtension(path);
        return new HotFolderClientDirectory(this, manifestName);
      }).ToArray();
    }
  }
}
