using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Torlafen.Installer.Manifest
{
    /// <summary>
    /// The printers section of the manifest. Enumerating it gives PrinterEntries.
    /// </summary>
    [JsonObject]
    public class PrinterManifest : IEnumerable<PrinterManifestEntry>
    {
        public List<PrinterManifestEntry> PrinterEntries { get; set; } = new List<PrinterManifestEntry>();

        public IEnumerator<PrinterManifestEntry> GetEnumerator() => PrinterEntries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
