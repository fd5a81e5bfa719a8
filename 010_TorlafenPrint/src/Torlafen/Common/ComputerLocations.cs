/*
 * Computes the machine-wide application data folder and a fixed subfolder within it once, on first
 * use of the class.
 */
using System.IO;

namespace Torlafen.Common
{
    internal static class ComputerLocations
    {
        static ComputerLocations()
        {
            ProgramData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            TorlafenProgramData = Path.Combine(ProgramData, @"PTI");
        }

        [System.Obsolete("Use ApplicationUri.LogPath()")]
        public static string TorlafenApplicationData(string ApplicationName)
        {
            // Builds the same path as ApplicationUri's LogPath, but by string concatenation with
            // backslashes.
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\PTI\" + ApplicationName;
        }

        public static string ProgramData { get; }


        public static string TorlafenProgramData { get; }
    }
}
