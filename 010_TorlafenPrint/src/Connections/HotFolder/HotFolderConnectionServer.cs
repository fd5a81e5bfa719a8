/*
 * Serves a device through a hot folder, where clients exchange files with this process in their
 * own directories under the device directory. Start creates the device directory and launches a
 * background loop. On each PollingInterval the loop reads *.json manifests to register or remove
 * clients and deletes each parsed manifest. It then collects *.bin files from every registered
 * client's send directory and raises CommandReceived with their contents. WriteInputData works in
 * the other direction, writing numbered Status files into each client's receive directory. Stop
 * cancels the loop, removes every registered client along with its directory, and cleans up the
 * device directory.
 */
using Optional;
using Optional.Async.Extensions;
using Torlafen.Common.Logging;
using Torlafen.FileSystem;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.Printers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace Torlafen.Print.Connections.HotFolder  {
  public class HotFolderConnectionServer : Proxy.IProxyConnectionServer, IDisposable {
    /// <summary>
    /// The delay is read on every pass, so a change takes effect on the next poll.
    /// </summary>
    public TimeSpan PollingInterval { get; set; } = TimeSpan.FromMilliseconds(250);
    private List<HotFolderClientDirectory> RegisteredClients { get; } = new List<HotFolderClientDirectory>();
    /// <summary>
    /// One counter names Status files for all clients, so numbers keep rising across clients and
    /// are never reset here.
    /// </summary>
    private int StatusCounter { get; set; } = 0;
    public HotFolderConnectionServer(IDevice device, IInteractionInterface interactionInterface, HotFolderDeviceDirectory deviceDirectory, ITrace trace) {
      DeviceName = device.DeviceName;
      DeviceDirectory = deviceDirectory;
      Trace = trace;
      Adapter = new Proxy.ProxyConnectionAdapter(this, interactionInterface, trace);
    }
    public Proxy.ProxyConnectionAdapter Adapter { get; }
    public HotFolderDeviceDirectory DeviceDirectory { get; }
    public string DeviceName { get; }
    public ITrace Trace { get; }
    public event EventHandler<IReadOnlyList<byte[]>> CommandReceived;
    private CancellationTokenSource TokenSource { get; set; }
    public void Dispose() => Stop();
    public void Start() {
      TokenSource = new CancellationTokenSource();
      MyDirectory.EnsureDirectoryExists(DeviceDirectory.Location);
      // The loop's task is discarded; cancellation ends it either through the while check or
      // through the token-aware Task.Delay throwing, which sits outside the inner try.
      _ = Task.Run(() => MainServerLoop(TokenSource.Token), TokenSource.Token);
    }
    public void Stop() {
      // Null-conditional because Stop also runs through Dispose, which may come before any Start.
      TokenSource?.Cancel();
      // Enumerate a copy of the list to avoid breaking the enumeration.
      var registeredCopy = RegisteredClients.ToList();
      foreach (var client in registeredCopy) {
        RemoveClient(client);
      }
      MyDirectory.CleanupDirectory(DeviceDirectory.Location);
    }
    private async Task MainServerLoop(CancellationToken token) {
      while (!token.IsCancellationRequested) {
        await Task.Delay(PollingInterval, token).ConfigureAwait(false);
        try {
        // Manifests are handled before output is collected, so a client that connects in this pass
        // is polled for commands in the same pass.
        var currentClients = DeviceDirectory.GetClientsByManifest();
        foreach (var client in currentClients) {
          var maybeManifest = client.ParseManifestRecord();
          // Only a manifest that parses is acted on and deleted; one that does not parse stays and
          // is read again on every pass, and actions other than Connect or Disconnect are deleted
          // with no effect.
          maybeManifest.MatchSome(manifest => {
            if (manifest.Action == "Disconnect") {
              RemoveClient(client);
            } else if (manifest.Action == "Connect") {
              RegisterClient(client);
            }
            try {
              File.Delete(client.ManifestPath);
            } catch (Exception e) {
              Trace.Warning(ExceptionMessage.Handled(e, $"Failed to delete manifest file in Hot Folder Proxy. [Path: {client.ManifestPath}]"));
            }
          });
        }
        // Iterates a snapshot so that registrations or removals made during event handling do not
        // break the enumeration.
        foreach (var client in RegisteredClients.ToList()) {
          var bytes = ParseClientOutput(client);
          if (bytes.Any()) {
            CommandReceived?.Invoke(client, bytes);
          }
        }
        } catch (Exception e) {
          Trace.Warning(ExceptionMessage.Handled(e, "Failed to process client directories in Hot Folder Proxy."));
        }
      }
    }
    private void CleanupClientResources(HotFolderClientDirectory client) {
      MyDirectory.CleanupDirectory(client.Location);
    }
    private void InitializeClientResources(HotFolderClientDirectory client) {
      MyDirectory.EnsureDirectoryExists(client.Location);
      MyDirectory.EnsureDirectoryExists(client.ReceiveDirectory);
      MyDirectory.EnsureDirectoryExists(client.SendDirectory);
    }
    private IReadOnlyList<byte[]> ParseClientOutput(HotFolderClientDirectory client) {
      var outputFiles = Directory.GetFiles(client.SendDirectory, "*.bin");
      var commands = new List<byte[]>();
      foreach (var file in outputFiles) {
        // The content is read before the file is deleted; if deletion fails the content is dropped
        // and the file is read again next pass, so a command is not forwarded while its file still
        // exists.
        var content = File.ReadAllBytes(file);
        try {
          File.Delete(file);
          commands.Add(content);
        } catch (Exception e) {
          Trace.Warning(ExceptionMessage.Handled(e, $"Failed to delete output file in Hot Folder Proxy. [File: {file}]"));
        }
      }
      if (commands.Any()) {
        Trace.Info($"Received {commands.Count} commands from client output. [CommandDirectory: {client.SendDirectory}]");
      }
      return commands;
    }
    private void RegisterClient(HotFolderClientDirectory client) {
      // A repeated Connect manifest leaves the existing registration and its directories
      // untouched.
      if (RegisteredClients.Contains(client)) return;
      Trace.Info($"Registering Client with Hot Folder connection. [Client: {client.ClientName}]");
      InitializeClientResources(client);
      lock (RegisteredClients) RegisteredClients.Add(client);
    }
    private void RemoveClient(HotFolderClientDirectory client) {
      if (!RegisteredClients.Contains(client)) return;
      Trace.Info($"Removing client from Hot Folder connection. [Client: {client.ClientName}]");
      CleanupClientResources(client);
      lock (RegisteredClients) RegisteredClients.Remove(client);
    }
    public void WriteInputData(IReadOnlyList<byte> bytes) {
      // The lock is held for every write, so registrations and removals wait until all clients
      // have received the bytes.
      lock (RegisteredClients) {
        foreach (var client in RegisteredClients) {
          WriteClientInput(client, bytes);
        }
      }
    }
    private bool WriteClientInput(HotFolderClientDirectory client, IReadOnlyList<byte> statusBytes) {
      var existingFiles = Directory.GetFiles(client.ReceiveDirectory).Length;
      // A client with more than 20 files is skipped, so 21 existing files means no new Status
      // file; WriteInputData ignores this false result.
      if (existingFiles > MaxFileCount) {
        return false;
      }
      // For example, StatusCounter 7 writes Status.7.bin and then becomes 8.
      var statusFile = Path.Combine(client.ReceiveDirectory, $"Status.{StatusCounter}.bin");
      File.WriteAllBytes(statusFile, statusBytes.ToArray());
      StatusCounter++;
      return true;
    }
    private static int MaxFileCount = 20;
  }
}
