/*
 * Builds the SDK and Config folder paths under the machine-wide common application data folder and
 * makes sure those folders exist.
 */
using System;
using System.IO;
using Torlafen.FileSystem;

namespace Torlafen.Print.ConfigRoot
{
    public static class Locations
    {
        /// <summary>
        /// Runs once before any member of the class is first used, so both folders are ensured
        /// before any path is handed out.
        /// </summary>
        static Locations()
        {
            EnsureDirectoriesExist();
        }

        public static string CompanyFolder
        {
            get
            {
                var commonApplicationData =
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                return Path.Combine(commonApplicationData, "Contoso");
            }
        }

        public static string ConfigFolder
        {
            get { return Path.Combine(TorlafenPrintFolder, "Config"); }
        }

        public static string TorlafenPrintFolder
        {
            get { return Path.Combine(CompanyFolder, "SDK"); }
        }

        public static void EnsureDirectoriesExist()
        {
            // The SDK folder is ensured before Config, which sits inside it.
            MyDirectory.EnsureDirectoryExists(TorlafenPrintFolder);
            MyDirectory.EnsureDirectoryExists(ConfigFolder);
        }
    }
}
