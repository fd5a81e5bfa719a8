/*
 * Locates a connected USB printer through the Windows SetupAPI and opens it as a read-write file
 * stream. GetConnectedDevice enumerates present printer-class interfaces, splits each path on '#',
 * and returns the first path whose identifier and serial number match. GetPrinterConnection opens
 * that path through CreateDeviceHandle, turning any failure into null. The remaining helpers read
 * the VID, PID or serial number out of a device path string.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Linq;

namespace Torlafen.Print.Utilities
{
    internal static class USB
    {
        public static SafeFileHandle CreateDeviceHandle(string devicePath)
        {
            // Opens an existing device for reading and writing while letting other handles read
            // and write it too; the call never creates a file.
            SafeFileHandle fd = Win32Facade.CreateFile(devicePath,
                                                       Win32Facade.EFileAccess.GenericRead |
                                                       Win32Facade.EFileAccess.GenericWrite,
                                                       Win32Facade.EFileShare.Read |
                                                       Win32Facade.EFileShare.Write,
                                                       0,
                                                       Win32Facade.ECreationDisposition.OpenExisting,
                                                       Win32Facade.EFileAttributes.Normal, IntPtr.Zero);
            // A null handle and an invalid handle both raise an IOException with no message.
            if (fd == null)
            {
                throw new IOException();
            }

            if (fd.IsInvalid)
            {
                throw new IOException();
            }

            return fd;
        }

        /// <summary>
        /// Get Device path of a connected USB device with matching VID and PID
        /// </summary>
        /// <param name="deviceId">USB device vid and pid</param>
        /// <returns>Device path</returns>
        public static string GetConnectedDevice(UsbDeviceInstance deviceId)
        {
            Guid printerGuid = Win32Facade.PrinterGuid;
            // An empty class GUID or a null device ID returns null, whereas a search that finds
            // nothing returns an empty string.
            if (printerGuid == Guid.Empty || deviceId == null)
                return null;
            string deviceFile = "";
            // Requests only devices that are currently present, listed by interface, so
            // SetupDiEnumDeviceInterfaces can step through them by index.
            IntPtr printerDevices = Win32Facade.SetupDiGetClassDevs(ref printerGuid,
                                                                    0,
                                                                    IntPtr.Zero,
                                                                    Win32Facade.DIGCF_DEVICEINTERFACE |
                                                                    Win32Facade.DIGCF_PRESENT);
            if (printerDevices != (IntPtr) Win32Facade.INVALID_HANDLE_VALUE)
            {
                bool success = true;
                // The loop ends when enumeration returns false past the last interface, or at the
                // break after a match.
                for (int index = 0; success; index++)
                {
                    var deviceInterfaceData = new Win32Facade.SP_DEVICE_INTERFACE_DATA
                    {
                        cbSize = (uint) System.Runtime.InteropServices.Marshal.SizeOf(
                            new Win32Facade.SP_DEVICE_INTERFACE_DATA())
                    };

                    success = Win32Facade.SetupDiEnumDeviceInterfaces(printerDevices, IntPtr.Zero, ref printerGuid,
                                                                      index, ref deviceInterfaceData);

                    if (success)
                    {
                        var da = new Win32Facade.SP_DEVINFO_DATA();
                        da.cbSize = (uint) System.Runtime.InteropServices.Marshal.SizeOf(da);
                        // SP_DEVINFO_DATA is 32 bytes in a 64-bit process, so its size selects the
                        // header size SetupAPI expects for the detail structure: 6 or 4, plus one
                        // character's size.
                        int deviceInterfaceDetailDataSize = da.cbSize == 32 ? 6 : 4;
                        var detailData = new Win32Facade.SP_DEVICE_INTERFACE_DETAIL_DATA
                        {
                            cbSize = deviceInterfaceDetailDataSize +
                                     System.Runtime.InteropServices.Marshal.SystemDefaultCharSize
                        };

                        // The result of this first call is ignored; it serves to obtain
                        // requiredSize, which the second call then passes as the buffer size.
                        int size = 12;
                        Win32Facade.SetupDiGetDeviceInterfaceDetail(printerDevices, ref deviceInterfaceData,
                                                                    ref detailData, size, out uint requiredSize,
                                                                    ref da);

                        size = Convert.ToInt32(requiredSize);
                        if (!Win32Facade.SetupDiGetDeviceInterfaceDetail(printerDevices, ref deviceInterfaceData,
                                                                         ref detailData, size, out requiredSize,
                                                                         ref da))
                        {
                            // If the detail cannot be read, this interface is skipped and
                            // enumeration moves on to the next index.
                            continue;
                        }

                        try
                        {
                            // Interface paths are split on '#'. Segment 1 is parsed as the device
                            // identifier, and segment 2 is compared as the serial number, ignoring
                            // case.
                            string[] detail = detailData.DevicePath.Split('#');
                            if (detail.Length < 3)
                            {
                                continue;
                            }

                            if (!UsbDeviceIdentifier.TryParse(detail[1], out var devId))
                            {
                                continue;
                            }

                            if (!object.Equals(deviceId.Identifier, devId))
                            {
                                continue;
                            }

                            string serialNumber = detail[2];
                            if (!string.Equals(deviceId.UsbSerialNumber, serialNumber, StringComparison.InvariantCultureIgnoreCase))
                            {
                                continue;
                            }

                            deviceFile = detailData.DevicePath;
                        }
                        catch (ArgumentException)
                        {
                            // An ArgumentException while examining the path skips this interface
                            // as a non-match.
                            continue;
                        }

                        // Reached only after a full match, so the search ends with deviceFile set.
                        break;
                    }
                }
            }

            // Releases the device info list before returning either the matched path or an empty
            // string.
            Win32Facade.SetupDiDestroyDeviceInfoList(printerDevices);
            return deviceFile;
        }

        public static FileStream GetPrinterConnection(UsbDeviceInstance deviceId)
        {
            if (deviceId == null)
            {
                return null;
            }

            try
            {
                string devicePath = GetConnectedDevice(deviceId);
                if (string.IsNullOrEmpty(devicePath))
                {
                    return null;
                }

                SafeFileHandle fd = CreateDeviceHandle(devicePath);
                // The FileStream takes ownership of the handle, so disposing the stream also
                // closes the device handle.
                return new FileStream(fd, FileAccess.ReadWrite);
            }
            catch
            {
                // Any exception, including an IOException from CreateDeviceHandle, becomes a null
                // return.
                return null;
            }
        }

        /// <summary>
        /// Parses product id from device path
        /// </summary>
        /// <param name="devicePath">Serial path from registry</param>
        /// <returns>Parsed PID</returns>
        public static string ParsePid(string devicePath)
        {
            // Device paths end with PID_ and PID number in hex format. 
            // These strings are sometimes appended with %- or + characters, which should be removed.
            string idValue;
            // The ordinal search is case-sensitive, so only lowercase "pid" matches. The four
            // characters after the three letters and one separator are returned; for example,
            // "pid_0a1b#x" yields "0a1b". A path that ends too soon throws from Substring.
            int instanceIdStart = devicePath.IndexOf("pid", StringComparison.Ordinal);
            if (instanceIdStart != -1)
            {
                idValue = devicePath.Substring(instanceIdStart + 4, 4);
            }
            else
            {
                throw new ArgumentException("PID not found in devicePath");
            }

            return idValue;
        }

        /// <summary>
        /// Parses serial number from device path
        /// </summary>
        /// <param name="devicePath">Serial path from registry</param>
        /// <returns>Parsed serial number</returns>
        public static string ParseSerialNumberFromDevicePath(string devicePath)
        {
            // The serial number is the third '#' segment, the same split GetConnectedDevice uses;
            // fewer than three segments throws ArgumentException.
            string[] deviceId = devicePath.Split('#');
            if (deviceId.Length >= 3)
            {
                return deviceId[2];
            }

            throw new ArgumentException("Serial number not found in devicePath");
        }

        /// <summary>
        /// Parses vendor id from device path
        /// </summary>
        /// <param name="devicePath">Serial path from registry</param>
        /// <returns>Parsed VID</returns>
        public static string ParseVid(string devicePath)
        {
            // Device paths start with Vid_ and VID in hex format.
            // These strings are sometimes appended with %- or + characters, which should be removed.
            string idValue;
            // Uses the same lowercase ordinal search as ParsePid: the first "vid" wins, and the
            // four characters after a one-character separator are returned.
            int instanceIdStart = devicePath.IndexOf("vid", StringComparison.Ordinal);
            if (instanceIdStart != -1)
            {
                idValue = devicePath.Substring(instanceIdStart + 4, 4);
            }
            else
            {
                throw new ArgumentException("VID not found in devicePath");
            }

            return idValue;
        }
    }
}
