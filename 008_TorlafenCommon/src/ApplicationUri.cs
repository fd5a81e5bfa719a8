/*
 * Describes where a named application lives and where its logs go. ApplicationPath is either
 * passed in or taken from the folder of the running assembly. LogPath and CrashLogPath are always
 * built from the application name under ComputerLocations.TorlafenProgramData. The static
 * constructor builds two preset instances once, and SetupDirectory creates folders through the
 * injected IDirectory, so FakeDirectory can stand in during tests.
 */
using System.IO;
using System.Net.NetworkInformation;
using Torlafen.Common.SystemWrap;

namespace Torlafen.Common
{
    public class ApplicationUri
    {
        static ApplicationUri()
        {
            // The base folder is set first because both executable paths below are combined from
            // it.
            TorlafenLocation     = "C:\\Program Files (x86)\\Torlafen Technology\\";
            PrintHubPath        = Path.Combine(TorlafenLocation, "Torlafen PrintHub\\TorlafenPrintHub.exe");
            SnapPath            = Path.Combine(TorlafenLocation, "Torlafen Snap\\TorlafenSnap.exe");
            PrintHub            = new ApplicationUri("PrintHub", PrintHubPath, new DirectoryWrap());
            Snap                = new ApplicationUri("Snap", SnapPath, new DirectoryWrap());
        }
        
        /// <summary>
        /// ApplicationPath becomes the folder that holds the executing assembly, found by turning
        /// its CodeBase URI into a local path.
        /// </summary>
        internal ApplicationUri(string applicationName, IDirectory directory)
            : this(applicationName, Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath), directory)
        {

        }
        
        internal ApplicationUri(string applicationName, string applicationPath, IDirectory directory)
        {
            Directory           = directory;
            ApplicationName     = applicationName;
            ApplicationPath     = applicationPath;
            // For the name "Snap", logs go to TorlafenProgramData\Snap and crashes to
            // TorlafenProgramData\Snap\Crashes, the same folder
            // ComputerLocations.TorlafenApplicationData gives.
            LogPath             = Path.Combine(ComputerLocations.TorlafenProgramData, applicationName);
            CrashLogPath        = Path.Combine(LogPath, @"Crashes");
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


        public static ApplicationUri RunningApplication(string applicationName)
        {
            return new ApplicationUri(applicationName, new DirectoryWrap());
        }


        /// <summary>
        /// Returns true if the folder already exists or was just created, and false if creation
        /// throws for any reason. With FakeDirectory, Exists is always true, so CreateDirectory is
        /// never reached.
        /// </summary>
        public bool SetupDirectory(string path)
        {
            if (Directory.Exists(path)) return true;
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
