/*
 * Declares the Windows print and global-memory calls used on DEVMODE handles, and offers
 * SetDevmodeProperties, which edits a printer's DEVMODE in one step. That method takes a DEVMODE
 * handle from the settings, locks it, and copies the DEVMODE into a byte array. It then sets the
 * quality, saturation and colour bytes and three flag bits at fixed offsets, and writes the array
 * back. Finally it unlocks the handle, hands it to both the printer and page settings, and frees
 * it. The offsets are fixed constants with no 32-bit adjustment.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace Torlafen.Print.Printing
{
    static class DevModeUtils
    {
        const byte bidiFlag = 0x40;
        const int bidiOffset = 528;

        const int colorOffset = 408;

        const int qualityOffset = 372;

        const int saturationOffset = 376;

        const byte uniFlag = 0XFF - bidiFlag;
        const int option1Byte2Offset = 361;
        const byte mirrorImageFlag = 0x02;
        const byte nonMirrorImageFlag = 0xFF - mirrorImageFlag;
        const byte rotate180Flag = 0x01;
        const byte nonRotate180Flag = 0xFF - rotate180Flag;
        /// <summary>
        /// ExactSpelling binds to the wide-character DocumentPropertiesW entry point, which matches
        /// the LPWStr marshalling of the device name.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GlobalFree(IntPtr handle);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GlobalUnlock(IntPtr handle);


        /// <summary>
        /// Each int must lie in 0–255, or Convert.ToByte throws before anything is written back;
        /// the finally block still frees the handle.
        /// </summary>
        public static void SetDevmodeProperties(this PrinterSettings printerSettings, int printQuality, int saturation, int colorSetting, bool bidiPrinting, bool rotateImage180, bool mirrorImage)
        {
            IntPtr devModeHandle = IntPtr.Zero;
            IntPtr pDevMode = IntPtr.Zero;
            try
            {
                devModeHandle = GetDevModeHandle(printerSettings);

                // The lock must happen before GetDevModeBytes, which reads through this pointer.
                pDevMode = GlobalLock(devModeHandle);

                byte[] modifiedBytes = GetDevModeBytes(pDevMode, printerSettings.PrinterName);

                modifiedBytes[qualityOffset] = System.Convert.ToByte(printQuality);
                modifiedBytes[saturationOffset] = System.Convert.ToByte(saturation);
                modifiedBytes[colorOffset] = System.Convert.ToByte(colorSetting);
                
                if (bidiPrinting)
                    modifiedBytes[bidiOffset] |= bidiFlag;
                else
                    modifiedBytes[bidiOffset] &= uniFlag;

                // Rotation and mirroring share one byte, so each branch changes only its own bit.
                if (rotateImage180)
                    modifiedBytes[option1Byte2Offset] |= rotate180Flag;
                else
                    modifiedBytes[option1Byte2Offset] &= nonRotate180Flag;

                if (mirrorImage)
                    modifiedBytes[option1Byte2Offset] |= mirrorImageFlag;
                else
                    modifiedBytes[option1Byte2Offset] &= nonMirrorImageFlag;
                
                CopyBytesIntoDevMode(pDevMode, modifiedBytes);

                GlobalUnlock(devModeHandle);

                // The handle is handed over while still valid, and the finally block frees it
                // afterwards.
                SetDevModeHandle(printerSettings, devModeHandle);

            }
            catch (Exception)
            {
                // Rethrows the same exception with its original stack trace.
                throw;
            }
            finally
            {
                // This runs on success and on failure, so the handle is unlocked and freed
                // whenever one was obtained; a zero handle means GetDevModeHandle never returned.
                if (devModeHandle != IntPtr.Zero)
                {
                    GlobalUnlock(devModeHandle);
                    GlobalFree(devModeHandle);
                    devModeHandle = IntPtr.Zero;
                }
            }
        }
        static void CopyBytesIntoDevMode(IntPtr pDevMode, byte[] modifiedBytes)
        {
            for (int i = 0; i < modifiedBytes.Length; i++)
            {
                Marshal.WriteByte(pDevMode, i, modifiedBytes[i]);
            }
        }
        static byte[] GetDevModeBytes(IntPtr pDevMode, string printerName)
        {
            //DWORD WINAPI DocumentProperties(_In_opt_ HWND hWnd, _In_ HANDLE hPrinter, _In_opt_ LPTSTR pDeviceName, _Out_opt_ PDEVMODE pDevModeOutput, _In_opt_ PDEVMODE pDevModeInput, _In_ DWORD fMode);
            int sizeNeeded = DocumentProperties(IntPtr.Zero, IntPtr.Zero, printerName, IntPtr.Zero, pDevMode, 0);

            if (sizeNeeded <= 0)
                throw new Exception("Can't get size of DevMode array.");

            byte[] devModeBytes;
            devModeBytes = new byte[sizeNeeded];

            for (int index = 0; index < sizeNeeded; index++)
                devModeBytes[index] = Marshal.ReadByte(pDevMode, index);

            return devModeBytes;
        }

        static IntPtr GetDevModeHandle(this PrinterSettings printerSettings)
        {
            return printerSettings.GetHdevmode(printerSettings.DefaultPageSettings);
        }
        static void SetDevModeHandle(this PrinterSettings printerSettings, IntPtr devModeHandle)
        {
            printerSettings.SetHdevmode(devModeHandle);
            printerSettings.DefaultPageSettings.SetHdevmode(devModeHandle);
        }
    }
}
