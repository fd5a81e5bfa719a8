/*
 * Resolves the machine-wide application data folder once, plus the PTI subfolder under it that
 * ApplicationUri uses as the root of each application's log folder.
 */
using System;
using System.IO;

namespace Torlafen.Common
{
    public static class ComputerLocations
    {
        public static string TorlafenApplicationData(string applicationName)
        {
            return Path.Combine(TorlafenProgramData, applicationName);
        }


        public static string ProgramData { get; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);


        public static string TorlafenProgramData { get; } = Path.Combine(ProgramData, "PTI");
    }
}
