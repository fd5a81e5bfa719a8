/*
 * Represents the top hot folder directory for one application, under the program data path in
 * HotFolderProxies, and maps devices to their device directories. EnumerateDeviceDirectories walks
 * two levels of subdirectories, class then instance, and builds a device directory for each pair.
 */
using Torlafen.Common;
using Torlafen.Print.Printers;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Torlafen.Print.Connections.HotFolder  {
  public class HotFolderRootDirectory : SpecialDirectory {
    public HotFolderRootDirectory(string location) : base(location) { }
    public static HotFolderRootDirectory FromApplication(string applicationName) {
      return new HotFolderRootDirectory(Path.Combine(ComputerLocations.TorlafenProgramData, "HotFolderProxies", applicationName));
    }
    public IReadOnlyList<HotFolderDeviceDirectory> EnumerateDeviceDirectories() {
      return Directory.EnumerateDirectories(Location).SelectMany(classPath => {
        var classInfo = new DirectoryInfo(classPath);
        return classInfo.EnumerateDirectories().Select(instanceInfo => {
          // Folder names contain no slashes, so the Replace in the device directory constructor
          // leaves them unchanged and the rebuilt path matches the folder found.
          return new HotFolderDeviceDirectory(this, classInfo.Name, instanceInfo.Name);
        });
      }).ToArray();
    }
    public HotFolderDeviceDirectory GetDeviceDirectory(IDevice device) {
      // Built from the connection's instance URIs, so the same device maps to the same folder on
      // every call.
      var instance = device.Connection.DeviceInstance;
      return new HotFolderDeviceDirectory(this, instance.ClassUri, instance.InstanceUri);
    }
  }
}
