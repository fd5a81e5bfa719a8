/*
 * Looks up the text of an installer error code in the Windows msimsg.dll string table, loading
 * that library only as a data file so none of its code runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Torlafen.Common
{
    public class MsiInfo
    {
        // https://stackoverflow.com/questions/1153265/how-can-you-get-external-strings-out-of-dlls-for-msiinstallerrormessages
        // https://gallery.technet.microsoft.com/Powershell-script-retrieve-284e6820/view/Discussions

        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, LoadLibraryFlags dwFlags);

        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Load the specified string value from the STRINGTABLE
        /// resource depending in which hInstance was loaded with LoadLibrary
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int LoadString(IntPtr hInstance, uint uID, StringBuilder lpBuffer, int nBufferMax);

        /// <summary>
        /// Returns the string resource whose id equals errCode; LoadString leaves the buffer empty
        /// when no such entry exists, so an unknown code gives an empty string.
        /// </summary>
        public static string GetDescriptionFromErrCode(uint errCode)
        {
            var dllPath = "msimsg.dll";
            var dllLibrary = LoadLibraryEx(dllPath, IntPtr.Zero, LoadLibraryFlags.LOAD_LIBRARY_AS_DATAFILE);

            var buffer = new StringBuilder(255);
            LoadString(dllLibrary, errCode, buffer, buffer.Capacity + 1);
            if (dllLibrary != IntPtr.Zero)
                FreeLibrary(dllLibrary);
            return buffer.ToString();
        }

        /// <summary>
        /// Win32 LoadLibraryEx flag values; only LOAD_LIBRARY_AS_DATAFILE is used here.
        /// </summary>
        private enum LoadLibraryFlags : uint
        {
            DONT_RESOLVE_DLL_REFERENCES = 0x00000001,
            LOAD_IGNORE_CODE_AUTHZ_LEVEL = 0x00000010,
            LOAD_LIBRARY_AS_DATAFILE = 0x00000002,
            LOAD_LIBRARY_AS_DATAFILE_EXCLUSIVE = 0x00000040,
            LOAD_LIBRARY_AS_IMAGE_RESOURCE = 0x00000020,
            LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008
        };
    }
}
