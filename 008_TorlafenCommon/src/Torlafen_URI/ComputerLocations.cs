/*
 * Joins the all-users application data folder, a fixed vendor folder and the given application
 * name into one path.
 */
using System;

namespace Torlafen.Common.Torlafen_URI
{
    public static class ComputerLocations
    {

        /// <summary>
        /// Only builds the string: no folder is created and the path has no trailing backslash.
        /// </summary>
        public static string TorlafenApplicationData(string ApplicationName)
        {
            // Creates the common application data path for the given application
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PTI\\" + ApplicationName;
        }

    }

}
