/*
 * Locates an installed application's executable under Program Files and reads its version from the
 * file's version resource. The path is fixed in the constructor. Each call checks the file again,
 * so results reflect the disk at the time of the call.
 */
namespace Torlafen.Installer.Implementations
{
    using Torlafen.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.IO;

    public class InstalledSoftwareInfo
    {
        public InstalledSoftwareInfo(bool is86, string vendor, string applicationFolder, string exeName, FileVersionParsingMethod method, ITrace trace)
        {
            string baseFileLocation = "C:\\Program Files";
            // The x86 folder is used only when the caller asks for a 32-bit install and the OS is
            // 64-bit. For example, is86 on 64-bit Windows gives C:\Program Files
            // (x86)\vendor\folder\exe.
            if (Environment.Is64BitOperatingSystem & is86)
            {
                baseFileLocation += " (x86)";
            }

            this.ParsingMethod = method;
            this.Trace = trace;

            this.InstallationPath = Path.Combine(baseFileLocation, vendor, applicationFolder, exeName);
        }

        private ITrace Trace { get; }

        public FileVersionParsingMethod ParsingMethod { get; }

        public string InstallationPath { get; }

        public bool GetIsInstalled()
        {
            return File.Exists(this.InstallationPath);
        }

        /// <summary>
        /// Returns null when the file is missing. SoftwareInstaller treats a null version as a
        /// failed verification.
        /// </summary>
        public Version GetInstalledVersion()
        {
            if (!this.GetIsInstalled())
            {
                this.Trace.Info("File not installed. [Path: " + this.InstallationPath + "]");
                return null;
            }

            var fvi = FileVersionInfo.GetVersionInfo(this.InstallationPath);
            Version version;
            switch (this.ParsingMethod)
            {
                // RawFileVersion and FileVersion both parse the FileVersion string, which must be
                // a plain number of two to four parts or the Version constructor throws. The other
                // two modes build the string from numeric parts; for example, parts 2, 1, 0, 7
                // give 2.1.0.7.
                case FileVersionParsingMethod.RawFileVersion:
                case FileVersionParsingMethod.FileVersion:
                    version = new Version(fvi.FileVersion);
                    break;
                case FileVersionParsingMethod.ExplicitlyDefined:
                    version = Version.Parse($"{fvi.FileMajorPart}.{fvi.FileMinorPart}.{fvi.FileBuildPart}.{fvi.FilePrivatePart}");
                    break;
                case FileVersionParsingMethod.ProductVersion:
                    version = Version.Parse($"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}.{fvi.ProductPrivatePart}");
                    break;
                default:
                    throw new NotSupportedException($"Unsupported parsing method: {this.ParsingMethod}");
            }

            this.Trace.Info($"File version found. [Version: {version}] [ParsingMethod: {this.ParsingMethod}] [Path: {this.InstallationPath}]");
            return version;
        }
    }
}
