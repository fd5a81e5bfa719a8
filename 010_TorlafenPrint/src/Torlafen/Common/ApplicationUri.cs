/*
 * Describes where an application lives and where it writes logs: each instance pairs an executable
 * path with a log folder named after the application under the shared program-data location, and a
 * Crashes folder beneath it. Two instances for fixed install paths are built once in the static
 * constructor; others come from TorlafenApplication for a given path or RunningApplication for the
 * folder holding this assembly. SetupDirectory creates a folder on demand through the IDirectory
 * passed in.
 */
using Torlafen.Common.SystemWrap;
using System.IO;
using System.Reflection;

namespace Torlafen.Common
{
    /// <summary>
    /// Encapsulates important application locations on the computer.
    /// </summary>
    internal class ApplicationUri
    {
        /// <summary>
        /// Assigned in this order because each fixed instance depends on the path computed just
        /// before it.
        /// </summary>
        static ApplicationUri()
        {
            TorlafenLocation = @"C:\Program Files (x86)\Torlafen Technology\";
            PrintHubPath = Path.Combine(TorlafenLocation, @"Torlafen PrintHub\TorlafenPrintHub.exe");
            SnapPath = Path.Combine(TorlafenLocation, @"Torlafen Snap\TorlafenSnap.exe");

            PrintHub = new ApplicationUri("PrintHub", PrintHubPath, new DirectoryWrap());
            Snap = new ApplicationUri("Snap", SnapPath, new DirectoryWrap());
        }

        /// <summary>
        /// CodeBase is a file URI; converting it through Uri.LocalPath and taking its directory
        /// gives the folder holding this assembly, not the process working directory.
        /// </summary>
        internal ApplicationUri(string applicationName, IDirectory directory) : this(applicationName, Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), directory)
        {

        }

        internal ApplicationUri(string applicationName, string applicationPath, IDirectory directory)
        {
            Directory = directory;
            ApplicationName = applicationName;
            ApplicationPath = applicationPath;
            // The application name is appended to ComputerLocations.TorlafenProgramData; nothing
            // is created on disk here.
            LogPath = Path.Combine(ComputerLocations.TorlafenProgramData, applicationName);
            CrashLogPath = Path.Combine(LogPath, "Crashes");
        }

        private IDirectory Directory { get; }
        public static ApplicationUri PrintHub { get; }

        public static ApplicationUri Snap { get; }

        public string ApplicationName { get; }

        public string ApplicationPath { get; private set; }
        public string CrashLogPath { get; }

        public string LogPath { get; }
        private static string TorlafenLocation { get; }

        private static string PrintHubPath { get; }

        private static string SnapPath { get; }

        public static ApplicationUri TorlafenApplication(string applicationName, string applicationPath)
        {
            return new ApplicationUri(applicationName, applicationPath, new DirectoryWrap());
        }

        /// <summary>
        /// This method returns ApplicationUri instance related to application which is actually running.
        /// </summary>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public static ApplicationUri RunningApplication(string applicationName)
        {
            return new ApplicationUri(applicationName, new DirectoryWrap());
        }

        /// <summary>
        /// Returns true when the folder already exists or was created, and false if creation threw
        /// for any reason.
        /// </summary>
        public bool SetupDirectory(string path)
        {
            if (Directory.Exists(path)) return true;

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch { return false; } // This shouldn't fail, and there is nothing practical to do about it.
        }
    }
}
