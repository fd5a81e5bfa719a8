/*
 * Describes one USB device by its identifier, serial number and parent id prefix, and matches it
 * against system instance id strings and other instances so composite children can be tied to
 * their parent.
 */
using System;
#nullable enable
namespace Torlafen.Print
{
	public record UsbDeviceInstance : IDeviceInstance
	{
		public UsbDeviceInstance(UsbDeviceIdentifier identifier, string usbSerialNumber, string parentPrefixId)
		{
			Identifier = identifier;
			UsbSerialNumber = usbSerialNumber;
			ParentIdPrefix = parentPrefixId;
		}
    
		public string ClassUri => Identifier.ToString();
		public string InstanceUri => UsbSerialNumber;
		public UsbDeviceIdentifier Identifier { get; }
		public string ParentIdPrefix { get; }
		public string UsbSerialNumber { get; }
    
		public bool CompareDeviceInstanceId(string? deviceInstanceId)
		{
			
			if (string.IsNullOrEmpty(deviceInstanceId)) return false;
			// Expects at least three backslash-separated segments; fewer makes split[2] throw.
			var split = deviceInstanceId!.Split('\\');
			var first = split[2];
			var usbIndex = first.IndexOf("USB", StringComparison.InvariantCulture);
			// Example: "6&1A2B&0&USB001" has "USB" at index 9, so Substring(0, 8) drops the
			// separator too and leaves "6&1A2B&0".
			var instance = usbIndex < 0 ? first : first.Substring(0, usbIndex - 1); //remove the usb part
			// Case-insensitive, unlike the prefix test in IsCompositeParent.
			return string.Equals(ParentIdPrefix, instance, StringComparison.InvariantCultureIgnoreCase);
		}

		public override string ToString()
		{
			return $"usb#{Identifier}#{UsbSerialNumber}";
		}

		public bool IsCompositeParent(UsbDeviceInstance b)
		{
			var a = this;
			if (string.IsNullOrEmpty(ParentIdPrefix)) return false;
			if (!a.Identifier.InDeviceTree(b.Identifier)) return false;
			// Ordinal substring test: prefix "6&1A2B&0" matches a serial such as "6&1A2B&0&0000".
			return b.UsbSerialNumber.Contains(ParentIdPrefix);
		}

		public string GetDevicePath()
		{
			return Utilities.USB.GetConnectedDevice(this);
		}
    
		/// <summary>
		/// Record equality compares Identifier, ParentIdPrefix and UsbSerialNumber, including the
		/// interface number.
		/// </summary>
		[Obsolete("Use object.Equals to utilize new record typing")]
		public bool InstanceEquals(UsbDeviceInstance instance)
		{
			return object.Equals(this, instance);
		}
    
		[Obsolete("Use Identifier")]
		public RegistryId Pid => Identifier.Pid;

		[Obsolete("Use Identifier")]
		public RegistryId Vid => Identifier.Vid;
	}
}
