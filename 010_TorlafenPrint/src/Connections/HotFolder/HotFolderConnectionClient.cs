/*
 * Talks to a hot folder server only through files. RequestConnection writes a Connect manifest and
 * Dispose writes a Disconnect one. WriteOutput drops numbered command files into the Send folder,
 * and ParseInput drains the Receive folder. Failures come back as ConnectionIssues values rather
 * than exceptions, except in RequestConnection, which lets write errors through. The command
 * counter is the only state kept between calls.
 */
using Optional;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace Torlafen.Print.Connections.HotFolder  {
  /// <summary>
  /// Client side of the hot folder proxy: asks the server for a connection through the manifest,
  /// writes each command as one *.bin file and reads the status files the server leaves.
  /// </summary>
  public class HotFolderConnectionClient : Proxy.IProxyConnectionClient {
    /// <summary>
    /// Numbers the command files. It starts at 0 for each instance, so a new client writes
    /// Command.0.bin again, and File.WriteAllBytes replaces any file already at that name.
    /// </summary>
    private int CommandCounter { get; set; } = 0;
    public HotFolderConnectionClient(HotFolderClientDirectory clientDirectory, ITrace trace) {
      ClientDirectory = clientDirectory;
      Trace = trace;
    }
    public HotFolderClientDirectory ClientDirectory { get; }
    public ITrace Trace { get; }
    public string ClassUri => ClientDirectory.Parent.ClassUri;
    public string InstanceUri => ClientDirectory.Parent.InstanceUri;
    public void RequestConnection() {
      Trace.Info($"Requesting Hot Folder connection. [Client: {ClientDirectory.ClientName}]");
      ClientDirectory.WriteManifestRecord(new HotFolderManifest("Connect"));
    }
    public void Dispose() {
      try {
        ClientDirectory.WriteManifestRecord(new HotFolderManifest("Disconnect"));
      } catch (Exception e) {
        Trace.Warning(ExceptionMessage.Handled(e, $"Failed to write disconnect manifest. [Path: {ClientDirectory.ManifestPath}]"));
      }
    }
    public Option<IReadOnlyList<byte[]>, ConnectionIssues> ParseInput() {
      if (!Directory.Exists(ClientDirectory.ReceiveDirectory)) {
        return Option.None<IReadOnlyList<byte[]>, ConnectionIssues>(ConnectionIssues.ConnectionNotCreated);
      }
      var inputs = new List<byte[]>();
      try {
        // Files are taken oldest write time first, and each is deleted once it is read, so a file
        // is returned at most once. If a read or delete throws, the batch gathered so far is
        // dropped and ReadFailed is returned.
        foreach (var file in Directory.GetFiles(ClientDirectory.ReceiveDirectory, "*.bin").OrderBy(File.GetLastWriteTimeUtc)) {
          inputs.Add(File.ReadAllBytes(file));
          File.Delete(file);
        }
      } catch (Exception e) {
        Trace.Warning(ExceptionMessage.Handled(e, $"Failed to read input file in Hot Folder Proxy. [Directory: {ClientDirectory.ReceiveDirectory}]"));
        return Option.None<IReadOnlyList<byte[]>, ConnectionIssues>(ConnectionIssues.ReadFailed);
      }
      // A folder that exists but holds no *.bin files gives NoDataAvailable rather than an empty
      // list.
      return inputs.Any()
        ? Option.Some<IReadOnlyList<byte[]>, ConnectionIssues>(inputs)
        : Option.None<IReadOnlyList<byte[]>, ConnectionIssues>(ConnectionIssues.NoDataAvailable);
    }
    public Option<ConnectionIssues> WriteOutput(IEnumerable<byte> bytes) {
      if (!Directory.Exists(ClientDirectory.SendDirectory)) {
        return ConnectionIssues.ConnectionNotCreated.Some();
      }
      try {
        var commandFile = Path.Combine(ClientDirectory.SendDirectory, $"Command.{CommandCounter}.bin");
        File.WriteAllBytes(commandFile, bytes.ToArray());
        // The counter advances only after a successful write, so a failed write leaves its number
        // for the next attempt.
        CommandCounter++;
        return Option.None<ConnectionIssues>();
      } catch (Exception e) {
        Trace.Warning(ExceptionMessage.Handled(e, $"Failed to write output file in Hot Folder Proxy. [Directory: {ClientDirectory.SendDirectory}]"));
        return ConnectionIssues.WriteFailed.Some();
      }
    }
    public override string ToString() => $"Hot Folder: {ClientDirectory.Location}";
  }
}
