/*
 * Converts hopper descriptions to and from a single string in which each value is followed by a
 * dollar sign and CRLF. It also checks whether a cassette type appears among the autoloader's
 * hopper indices.
 */
using System.Collections.Generic;
using System.Linq;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.Autoloader;

namespace Torlafen.Print.Modules.Autoloader
{

    public static class AutoloaderModuleExtensions
    {
        private const string DescriptionDelimiter = "$\r\n";

        public static IEnumerable<HopperDescription> DeserializeHopperDescriptions(string serialized)
        {
            return serialized.Split(new []{DescriptionDelimiter}, System.StringSplitOptions.RemoveEmptyEntries)
                             .Select(s => new HopperDescription(s));
        }

        /// <summary>
        /// When the autoloader is offline, every type counts as installed. Only an online
        /// autoloader has its hopper indices checked.
        /// </summary>
        public static bool IsCassetteTypeInstalled(this ICassettePrinter printer, byte type)
        {
            var autoloader = printer.AutoloaderDevice;
            if (!autoloader.IsOnline)
            {
                return true;
            }

            return autoloader.Settings.HopperIndices.Any(b => b == type);
        }
        public static string SerializeHopperDescriptions(this IEnumerable<HopperDescription> descriptions)
        {
            // Each value is followed by the delimiter, so values "a" and "b" give "a$\r\nb$\r\n".
            // Deserializing splits that back, and RemoveEmptyEntries drops the trailing empty
            // piece along with any empty values.
            return descriptions.Select(d => d.Value).Aggregate(string.Empty, (a, b) => a + b + DescriptionDelimiter);
        }
    }
}
