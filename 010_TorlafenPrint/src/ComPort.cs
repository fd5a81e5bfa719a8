/*
 * Models serial ports found on the machine and filters them by USB identity. ComPortInstance.Parse
 * turns a registry key and a '#'-separated device value into either a plain port or a UsbComPort
 * carrying a parsed vendor/product id and serial. ComPortCollection wraps any sequence of these
 * ports and filters it lazily. GenericPortInfo is a simple named port whose text form lists its
 * record members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Torlafen.Print
{
    /// <summary>
    /// Collection of Serial Ports.
    /// </summary>
    public class ComPortCollection : IEnumerable<ComPortInstance>
    {
        public ComPortCollection(IEnumerable<ComPortInstance> ports)
        {
            Ports = ports;
        }
        public IEnumerable<ComPortInstance> Ports { get; }

        /// <summary>
        /// Only UsbComPort entries can match, so plain ports are always dropped. The filter is
        /// deferred and re-runs each time the result is enumerated.
        /// </summary>
        public ComPortCollection FilterModel(RegistryId vid, RegistryId pid)
        {
            var filtered = this.OfType<UsbComPort>().Where(usb => usb.UsbDevice.Identifier.InDeviceTree(vid, pid));
            return new ComPortCollection(filtered);
        }

        public ComPortCollection FilterVendor(RegistryId vid) =>
            new ComPortCollection(this.OfType<UsbComPort>().Where(usb => usb.UsbDevice.Identifier.IsVendor(vid)));

        public IEnumerator<ComPortInstance> GetEnumerator() => Ports.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Ports.GetEnumerator();
    }

    /// <summary>
    /// Represents a Port Under Com PNP Registry
    /// </summary>
    public record ComPortInstance : IDeviceInstance
    {
        ///<inheritdoc/>
        public virtual string ClassUri => "Generic Serial Port";


        ///<inheritdoc/>
        public virtual string InstanceUri => PortName;

        /// <summary>
        /// Port IE. COM3
        /// </summary>
        public string PortName { get; }

        /// <summary>
        /// Persistent Id of the port
        /// </summary>
        public string PnpDeviceID { get; }

        public ComPortInstance(string portName, string pnpDeviceID)
        {
            this.PortName = portName;
            this.PnpDeviceID = pnpDeviceID;
        }

        ///<inheritdoc/>
        public override string ToString()
        {
            return PortName;
        }

        public static ComPortInstance? Parse(string key, string value)
        {
            // Requires at least three '#' fields; fewer throws IndexOutOfRangeException at the
            // Join. For example, "usb#abc#x1" gives the id USB\ABC\X1.
            var fields = value.Split('#');

            var pnpId = string.Join(@"\", fields[0].ToUpper(), fields[1].ToUpper(), fields[2].ToUpper());

            // The test is case-sensitive and uses the original first field, not the uppercased
            // one, so a first field of "USB" takes the plain-port branch.
            if (!fields[0].Contains("usb"))
                return new ComPortInstance(key, pnpId);


            string vpid = fields[1];
            // A USB entry whose second field does not parse as an identifier yields null rather
            // than falling back to a plain port.
            if (!UsbDeviceIdentifier.TryParse(vpid, out var id))
            {
                return null;
            }

            var serial = fields[2];
            var deviceInstance = new UsbDeviceInstance(id, serial, null);
            return new UsbComPort(key, deviceInstance);
        }
    }

	/// <summary>
	/// Represents an identifiable port. 
	/// </summary>
	[DebuggerDisplay("{ToString()}")]
	public record GenericPortInfo : IPortInfo
	{

		public GenericPortInfo(string portName)
		{
			PortName = portName;
		}

		public string PortName { get; }


		/// <inheritdoc />
		public override string ToString()
		{
			// Produces text such as "GenericPortInfo { PortName = COM3 }" through the record's
			// PrintMembers. The space before the closing brace is added only when some member was
			// printed.
			var sb = new StringBuilder().Append(nameof(GenericPortInfo));
			sb.Append(" { ");
			if (PrintMembers(sb))
				sb.Append(' ');
			sb.Append('}');
			return sb.ToString();
		}
	}
}
