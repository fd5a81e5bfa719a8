using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Operations.DotNet
{
    /// <summary>
    /// .NET Framework versions as the manifest names them (e.g. "4.8", "3.5") and whether one is
    /// installed, read from the framework setup keys in the registry.
    /// </summary>
    public static class DotNetVersions
    {
        private const string SetupKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\";

        // Lowest Release value under NDP\v4\Full for each version from 4.5 on.
        private static readonly Dictionary<Version, int> MinimumReleases = new Dictionary<Version, int>
        {
            [new Version(4, 5)] = 378389,
            [new Version(4, 5, 1)] = 378675,
            [new Version(4, 5, 2)] = 379893,
            [new Version(4, 6)] = 393295,
            [new Version(4, 6, 1)] = 394254,
            [new Version(4, 6, 2)] = 394802,
            [new Version(4, 7)] = 460798,
            [new Version(4, 7, 1)] = 461308,
            [new Version(4, 7, 2)] = 461808,
            [new Version(4, 8)] = 528040,
            [new Version(4, 8, 1)] = 533320,
        };

        public static Version ParseVersion(string versionString) => Version.Parse(versionString);

        public static bool IsVersionInstalled(string versionString)
        {
            var version = ParseVersion(versionString);
            if (MinimumReleases.TryGetValue(version, out var minimum))
            {
                using (var full = Registry.LocalMachine.OpenSubKey(SetupKey + @"v4\Full"))
                {
                    return full?.GetValue("Release") is int release && release >= minimum;
                }
            }

            using (var key = Registry.LocalMachine.OpenSubKey(SetupKey + "v" + versionString))
            {
                return key?.GetValue("Install") is int install && install == 1;
            }
        }
    }
}
