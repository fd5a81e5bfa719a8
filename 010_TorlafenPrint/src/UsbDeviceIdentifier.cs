/*
 * Holds a USB vendor id, product id and optional interface number as one value, reads it from
 * ampersand-separated text and writes it back as VID_/PID_/MI_ text. The device-tree checks
 * compare only vendor and product, so the interface number never affects them, while record
 * equality does include it.
 */
using System;
using System.Linq;
using System.Text;
#nullable enable
namespace Torlafen.Print
{
    public record UsbDeviceIdentifier
    {
        public UsbDeviceIdentifier(RegistryId vid, RegistryId pid)
        {
            Vid = vid;
            Pid = pid;
            InterfaceNumber = null;
        }

        public UsbDeviceIdentifier(RegistryId vid, RegistryId pid, RegistryId? interfaceNumber)
        {
            Vid = vid;
            Pid = pid;
            InterfaceNumber = interfaceNumber;
        }
        
        public RegistryId Vid { get; }
        public RegistryId Pid { get; }
        public RegistryId? InterfaceNumber { get; }

        /// <summary>
        /// Check if b in this.
        /// </summary>
        /// <param name="b">UsbDeviceIdentifier</param>
        public bool InDeviceTree(UsbDeviceIdentifier b)
        {
            // Ignores InterfaceNumber, so an identifier with interface 00 and one without any
            // interface count as the same device tree.
            var a = this;
            return 
                object.Equals(a.Vid, b.Vid) && object.Equals(a.Pid, b.Pid);
        }

        public bool InDeviceTree(RegistryId vid, RegistryId pid)
        {
            var a = this;
            return 
                object.Equals(a.Vid, vid) && object.Equals(a.Pid, pid);
        }

        public bool IsVendor(RegistryId vid)
        {
            return Equals(Vid, vid);
        }

        /// <summary>
        /// Example: "X&amp;Y" gives Vid X, Pid Y and no interface; "X&amp;Y&amp;Z" adds interface
        /// Z; four or more parts keep the first two and drop the interface.
        /// </summary>
        public static bool TryParse(string deviceId, out UsbDeviceIdentifier? value)
        {
            value = null;
            // Text without '&' returns false and leaves value null.
            if (!deviceId.Contains('&'))
                return false;
            var split = deviceId.Split('&');
            if (split.Length < 2)
                return false;
            var vid = RegistryId.FromString(split[0]);
            var pid = RegistryId.FromString(split[1]);
            var interfaceNumber = split.Length == 3 ? RegistryId.FromString(split[2]) : (RegistryId?)null;
            value = new UsbDeviceIdentifier(vid, pid, interfaceNumber);
            return true;
        }
        
        public override string ToString()
        {
            var sb = new StringBuilder();
            // Output carries VID_, PID_ and MI_ prefixes; whether TryParse reads them back depends
            // on RegistryId.FromString.
            sb.Append(string.Format("VID_{0}&PID_{1}", Vid, Pid));
            if (InterfaceNumber is not null)
            {
                sb.Append(string.Format("&MI_{0}", InterfaceNumber));
            }

            return sb.ToString();
        }
    }
}
