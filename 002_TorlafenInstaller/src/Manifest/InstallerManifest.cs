/*
 * Reads the installer manifest from JSON with Newtonsoft.Json. FromFileStoreAsync receives the
 * manifest file into a local directory, opens it and hands the stream to FromStream.
 * GetDotNetDependencies then answers, from the parsed Software section, which .NET versions a set
 * of titles needs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Torlafen.WEB;

namespace Torlafen.Installer.Manifest
{
    /// <summary>
    /// The installer manifest (InstallerManifest.json): the printers and software titles the file
    /// store holds, with their versions.
    /// </summary>
    public class InstallerManifest
    {
        /// <summary>
        /// These defaults stay in place when the JSON leaves a section out, so a section read from
        /// a partial manifest is empty rather than null.
        /// </summary>
        public PrinterManifest Printers { get; set; } = new PrinterManifest();

        public SoftwareManifest Software { get; set; } = new SoftwareManifest();

        public static InstallerManifest FromStream(Stream stream)
        {
            // VersionConverter turns version strings such as "4.8" into System.Version values for
            // the version properties.
            var serializer = JsonSerializer.Create(new JsonSerializerSettings { Converters = { new VersionConverter() } });
            using (var reader = new JsonTextReader(new StreamReader(stream)))
            {
                return serializer.Deserialize<InstallerManifest>(reader);
            }
        }

        public static async Task<InstallerManifest> FromFileStoreAsync(IFileStore fileStore)
        {
            var file = await fileStore.GetManifestFileObject().ReceiveInLocalDirectoryAsync();
            // A failed receive throws, with the store's error in the message, instead of giving
            // back a null manifest.
            if (!file.Result)
            {
                throw new InvalidOperationException($"Installer manifest not received. [Error: {file.Error}]");
            }

            using (var stream = File.OpenRead(file))
            {
                return FromStream(stream);
            }
        }

        /// <summary>
        /// The .NET versions the given titles need, each once.
        /// </summary>
        public IEnumerable<string> GetDotNetDependencies(ImmutableArray<SoftwareTitle> titles)
        {
            // Entries whose Name does not parse as a title are skipped, and a null DotNetVersion
            // adds nothing. If PTCreate and PTLab both list "4.8", it is returned once.
            return Software.Entries
                .Where(e => SoftwareTitleRecord.TryParse(e.Name) is SoftwareTitleRecord title && titles.Contains(title.Value))
                .SelectMany(e => e.DotNetVersion ?? Enumerable.Empty<string>())
                .Distinct();
        }
    }
}
