/*
 * Wraps a locked DEVMODE memory handle. The constructor locks the handle and copies the whole
 * DEVMODE into a managed byte array, the properties read and edit single bytes of that copy at
 * fixed offsets, SecureEdits writes the copy back into the locked memory, and Dispose unlocks and
 * frees the handle. Nothing reaches the driver's memory until SecureEdits runs, so edits made
 * after that call stay in the array only. The object owns the handle from construction on, and the
 * handle must not be used after Dispose.
 */
using System;

namespace Torlafen.Print.Modules
{
    class DevMode: IDevMode
    {
        /// <summary>
        /// Each flag picks one bit of a byte, and its complement (0xFF minus the flag) clears just
        /// that bit when ANDed. For example, 0xFF - 0x40 = 0xBF.
        /// </summary>
        const byte bidiFlag = 0x40;

        const byte uniFlag = 0XFF - bidiFlag;
        const byte mirrorImageFlag = 0x02;
        const byte nonMirrorImageFlag = 0xFF - mirrorImageFlag;
        const byte rotate180Flag = 0x01;
        const byte nonRotate180Flag = 0xFF - rotate180Flag;

        /// <summary>
        /// These byte offsets into the DEVMODE copy are the values for a 64-bit OS; the constructor
        /// shifts them before any property reads them.
        /// </summary>
        int bidiOffset = 528;
        int colorOffset = 408;
        int qualityOffset = 372;
        int saturationOffset = 376;
        int option1Byte2Offset = 361;

        public DevMode(IntPtr devModeHandle, string printerName)
        {
            // On a 32-bit OS every offset moves 4 bytes lower and the option byte moves 64 lower,
            // so 528 becomes 524 and 361 becomes 297.
            if (!Environment.Is64BitOperatingSystem)
            {
                bidiOffset -= 4;
                colorOffset -= 4;
                qualityOffset -= 4;
                saturationOffset -= 4;
                option1Byte2Offset -= 4 * 16;     
            }
            DevModeHandle = devModeHandle;
            // The lock must come first, because GetDevModeBytes reads through the returned
            // pointer; the lock is held until Dispose.
            DevModePointer = Printing.DevModeUtils.GlobalLock(DevModeHandle);
            DevModeBytes = GetDevModeBytes(DevModePointer, printerName);
        }

        public bool BidirectionalPrinting 
        {
            // True only when bit 0x40 is set; the other bits of the byte don't matter.
            get { return (DevModeBytes[bidiOffset] & bidiFlag) == bidiFlag; }
            set
            {
                if (value)
                {
                    DevModeBytes[bidiOffset] |= bidiFlag;
                }
                else
                {
                    // ANDing with 0xBF clears bit 0x40 and leaves the other seven bits as they
                    // were.
                    DevModeBytes[bidiOffset] &= uniFlag;
                }
            }
        }

        public bool RotateImage180
        {
            // Rotation and mirroring share one byte, and each property touches only its own bit:
            // 0x01 here, 0x02 for MirrorImage.
            get { return (DevModeBytes[option1Byte2Offset] & rotate180Flag) == rotate180Flag; }
            set
            {
                if (value)
                {
                    DevModeBytes[option1Byte2Offset] |= rotate180Flag;
                }
                else
                {
                    DevModeBytes[option1Byte2Offset] &= nonRotate180Flag;
                }
            }
        }

        public bool MirrorImage
        {
            get { return (DevModeBytes[option1Byte2Offset] & mirrorImageFlag) == mirrorImageFlag; }
            set
            {
                if (value)
                {
                    DevModeBytes[option1Byte2Offset] |= mirrorImageFlag;
                }
                else
                {
                    DevModeBytes[option1Byte2Offset] &= nonMirrorImageFlag;
                }
            }
        }

        public int ColorMatch 
        {
            get
            {
                return DevModeBytes[colorOffset];
            }
            set
            {
                // Convert.ToByte throws OverflowException for values outside 0–255, before the
                // array is changed.
                DevModeBytes[colorOffset] = System.Convert.ToByte(value);
            }
        }

        public IntPtr DevModeHandle { get; }

        public int Quality 
        {
            get
            {
                return DevModeBytes[qualityOffset];
            }
            set
            {
                DevModeBytes[qualityOffset] = System.Convert.ToByte(value);
            }
        }

        public int Saturation
        {
            get
            {
                return DevModeBytes[saturationOffset];
            }
            set
            {
                DevModeBytes[saturationOffset] = System.Convert.ToByte(value);
            }
        }

        byte[] DevModeBytes { get; }

        IntPtr DevModePointer { get; }

        public void Dispose()
        {
            // Unlock comes before free, and after this DevModePointer must not be used again.
            Printing.DevModeUtils.GlobalUnlock(DevModeHandle);
            Printing.DevModeUtils.GlobalFree(DevModeHandle);
        }

        public bool SecureEdits()
        {
            try
            {
                // Any failure during the write is reported as false rather than thrown.
                CopyBytesIntoDevMode(DevModePointer, DevModeBytes);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        static void CopyBytesIntoDevMode(IntPtr pDevMode, byte[] modifiedBytes)
        {
            // Every byte of the array is written, so the array length decides how much of the
            // DEVMODE is overwritten.
            for (int i = 0; i < modifiedBytes.Length; i++)
            {
                System.Runtime.InteropServices.Marshal.WriteByte(pDevMode, i, modifiedBytes[i]);
            }
        }

        unsafe byte[] GetDevModeBytes(IntPtr pDevMode, string printerName)
        {
            //DWORD WINAPI DocumentProperties(_In_opt_ HWND hWnd, _In_ HANDLE hPrinter, _In_opt_ LPTSTR pDeviceName, _Out_opt_ PDEVMODE pDevModeOutput, _In_opt_ PDEVMODE pDevModeInput, _In_ DWORD fMode);
            int sizeNeeded = Printing.DevModeUtils.DocumentProperties(IntPtr.Zero, IntPtr.Zero, printerName, IntPtr.Zero, pDevMode, 0);

            // A zero or negative result means the size call failed, so construction stops with an
            // exception.
            if (sizeNeeded <= 0)
                throw new Exception("Can't get size of DevMode array.");

            var devModeBytes = new byte[sizeNeeded];

            for (int index = 0; index < sizeNeeded; index++)
                devModeBytes[index] = System.Runtime.InteropServices.Marshal.ReadByte(pDevMode, index);

            return devModeBytes;
        }
    }
}
