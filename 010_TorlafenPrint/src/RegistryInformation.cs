/*
 * Reads Windows printer and USB device details: installed printer names from the print system,
 * driver names and PnP data from the printers registry key, and USB serial numbers from the USB
 * enumeration key. The serial-number lookup chains the other methods. It first reads a printer's
 * DeviceInstanceId, then trims it to a prefix, and finally scans the serial-number subkeys under
 * the VID/PID key for one whose ParentIdPrefix matches. Driver lookup swallows exceptions and only
 * traces them, while the USB methods throw UsbSerialException when a key or value is absent.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Microsoft.Win32;
using Torlafen.Common.Extensions;
using Torlafen.Print.Modules;
using TracerST = Torlafen.Common.Logging.TracerST;

namespace Torlafen.Print
{
  /// <summary>
  /// Provides details for the all printers and devices installed on host system.
  /// </summary>
  internal class RegistryInformation : ISystemInformation
  {
    public IEnumerable<string> GetAllPrinterNames()
    {
      return PrinterSettings.InstalledPrinters.Cast<string>();
    }

    /// <summary>
    /// The PrinterName is the parent of the Driver Name and should always be provided.
    /// </summary>
    /// <param name="printerName"></param>
    /// <returns></returns>
    public string GetDriverFromPrinterName(string printerName)
    {
      // Backslash is the registry path separator, so network printer names such as \\server\queue
      // are looked up with commas in its place.
      string key = @"SYSTEM\CurrentControlSet\Control\Print\Printers\" + printerName.Replace('\\', ',');
      string driverName = "";
      try
      {
        using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key))
        {
          if (rk == null)
            return "";
          driverName = (string)rk.GetValue("Printer Driver");
        }
      }
      catch (System.Exception ex)
      {
        // The error is only traced, and the method still returns whatever driverName held.
        TracerST.Instance.Verbose("[TRACE] GetDriverFromPrinterName(" + printerName + ") exception: " + ex.Message);
      }
      return driverName;
    }

    public IEnumerable<string> GetAllSerialNumbers(RegistryId vid, RegistryId pid)
    {
      string key = $@"SYSTEM\CurrentControlSet\Enum\USB\VID_{vid}&PID_{pid}";

      using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key))
      {
        if (rk == null)
        {
          throw new UsbSerialException($"Vid: {vid} Pid: {pid} Key not Found");
        }

        // Each subkey name under the VID/PID key is taken as a device serial number.
        string[] subKeys = rk.GetSubKeyNames();
        return subKeys;
      }
    }

    /// <summary>
    /// Returns the USB Serial Number for this Printer's device instance.
    /// </summary>
    /// <param name="printerName"></param>
    /// <param name="vid"></param>
    /// <param name="pid"></param>
    /// <returns></returns>
    public string GetUsbSerialNumberFromPrinterName(string printerName, RegistryId vid, RegistryId pid)
    {
      if (string.IsNullOrEmpty(printerName))
        throw new System.ArgumentNullException($"PrinterName: {printerName}, Vid: {vid}, Pid: {pid}");

      string vidPidKeyPath = $@"SYSTEM\CurrentControlSet\Enum\USB\VID_{vid}&PID_{pid}";
      using (RegistryKey keyVidPid = Registry.LocalMachine.OpenSubKey(vidPidKeyPath))
      {
        if (keyVidPid == null)
          throw new UsbSerialException($"VidPid key not found. Vid: {vid} Pid: {pid}");
        // This call opens the same VID/PID key again, so it also throws if the key is missing.
        IEnumerable<string> usbSerialNumbers = GetAllSerialNumbers(vid, pid);

        string searchString = GetDeviceInstanceId(printerName);
        string[] searchSegments = searchString.Split('\\');

        // Example: with a third segment of "7&1a2b&0&USB001", "USB" is found at index 9.
        // Substring(0, 8) then yields "7&1a2b&0", dropping the separator before "USB".
        string devInstanceId = searchSegments[2];
        int usbIdIndex = devInstanceId.IndexOf("USB", System.StringComparison.InvariantCulture);
        string searchId = devInstanceId.Substring(0, usbIdIndex - 1);

        foreach (var usbSerialNumberKey in usbSerialNumbers)
        {
          using (RegistryKey keyUsbSerialNumber = keyVidPid.OpenSubKey(usbSerialNumberKey))
          {
            if (keyUsbSerialNumber == null)
              continue;
            var prefix = (string)keyUsbSerialNumber.GetValue("ParentIdPrefix");
            // Case is ignored, and a subkey without ParentIdPrefix gives null and never matches.
            if (string.Equals(prefix, searchId, System.StringComparison.InvariantCultureIgnoreCase))
            {
              return usbSerialNumberKey;
            }
          }
        }
      }
      // This is reached when no subkey's prefix matches, including when the VID/PID key has no
      // subkeys.
      throw new UsbSerialException($"USBSerialNumber not found for {printerName} Vid:{vid}, Pid:{pid}");
    }

    public string GetDeviceInstanceId(string printerName)
    {
      string driverKeyPath = @"SYSTEM\CurrentControlSet\Control\Print\Printers\" + $"{printerName}" + @"\PnPData";

      using (RegistryKey keyDriver = Registry.LocalMachine.OpenSubKey(driverKeyPath))
      {
        if (keyDriver == null)
        {
          throw new UsbSerialException("Printer Driver Key not Found");
        }

        var deviceInstanceId = (string)keyDriver.GetValue("DeviceInstanceId");
        if (deviceInstanceId == null)
        {
          throw new UsbSerialException($"DeviceInstanceId not found at Printer Driver Key: {keyDriver.Name}");
        }

        return deviceInstanceId;
      }
    }
  }
}
