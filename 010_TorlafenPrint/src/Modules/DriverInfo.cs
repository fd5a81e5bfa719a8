/*
 * Locates one printer driver's files on Windows. GetIniPath builds a path under the common
 * application data folder. GetDriverStoreVersions scans the DriverStore FileRepository for folders
 * named after the INF file and reads the file version of the driver DLL inside each.
 * GetDriverVersion asks the spooler wrapper for the installed version.
 */
namespace Torlafen.Print.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    using Torlafen.Print.Utilities;

    public class DriverInfo : IDriverInfo
    {
        private static string DriverStorePath { get; } = @"C:\Windows\System32\DriverStore\FileRepository";

        public DriverInfo(string driverName, string dllString, string infName, string iniName)
        {
            this.InfName = infName;
            this.DllString = dllString;
            this.DriverName = driverName;
            this.IniName = iniName;
        }

        public string IniName { get; }
        public string InfName { get; }
        public string DllString { get; }
        public string DriverName { get; }

        public string GetIniPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PTI", "Drivers", DriverName, this.IniName);
        }

        public IEnumerable<DriverStoreInstance> GetDriverStoreVersions()
        {
            // The lower-cased INF name plus * matches every folder whose name starts with it.
            // Directory.EnumerateDirectories throws if the repository folder cannot be read, and
            // this method does not catch that.
            var matchingDirectories = Directory.EnumerateDirectories(DriverStorePath, this.InfName.ToLower() + "*");

            // The architecture subfolder follows the operating system, not the process, so a
            // 32-bit process on 64-bit Windows still looks in amd64.
            var installArch = Environment.Is64BitOperatingSystem ? "amd64" : "i386";

            var versions = new List<DriverStoreInstance>();

            foreach (var dir in matchingDirectories)
            {
                var potentialDllLocation = Path.Combine(dir, installArch, this.DllString);

                if (File.Exists(potentialDllLocation))
                {
                    var ver = FileVersionInfo.GetVersionInfo(potentialDllLocation);
                    // FileVersion is a free-form string. When it does not parse, the numeric parts
                    // are used instead, so parts 1, 2, 3 and 4 give 1.2.3.4.
                    var version = Version.TryParse(ver.FileVersion, out var parsed) ? parsed : new Version(ver.FileMajorPart, ver.FileMinorPart, ver.FileBuildPart, ver.FilePrivatePart);

                    versions.Add(new DriverStoreInstance(dir, version));
                }
            }

            return versions;
        }

        /// <summary>
        /// Get Version from WinSpool.
        /// </summary>
        /// <returns>The Version of the printer driver currently installed, or null if it could not be read.</returns>
        public Version GetDriverVersion()
        {
            try
            {
                return WinSpool.GetDriverVersion(DllString);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
