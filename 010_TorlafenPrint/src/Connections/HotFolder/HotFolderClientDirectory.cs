using Newtonsoft.Json;
using Optional;
using System;
using System.IO;

namespace Torlafen.Print.Connections.HotFolder  {
  /// <summary>
  /// The manifest a client drops next to its directory: Action is "Connect" or "Disconnect".
  /// </summary>
  public record HotFolderManifest(string Action);
  /// <summary>
  /// One client's folder under a device directory. The client writes commands to SendDirectory and
  /// reads status from ReceiveDirectory; the manifest lies in the device directory as [client].json.
  /// </summary>
  public class HotFolderClientDirectory : SpecialDirectory {
    public string ClientName { get; }
    public HotFolderDeviceDirectory Parent { get; }
    public HotFolderClientDirectory(HotFolderDeviceDirectory parent, string clientName)
      : base(Path.Combine(parent.Location, clientName)) {
      Parent = parent;
      ClientName = clientName;
    }
    public string ManifestPath => Path.Combine(Parent.Location, ClientName + ".json");
    public string ReceiveDirectory => Path.Combine(Location, "Receive");
    public string SendDirectory => Path.Combine(Location, "Send");
    public Option<HotFolderManifest> ParseManifestRecord() {
      try {
        return JsonConvert.DeserializeObject<HotFolderManifest>(File.ReadAllText(ManifestPath)).SomeNotNull();
      } catch (Exception) {
        return Option.None<HotFolderManifest>();
      }
    }
    public void WriteManifestRecord(HotFolderManifest manifest) {
      File.WriteAllText(ManifestPath, JsonConvert.SerializeObject(manifest));
    }
  }
}
