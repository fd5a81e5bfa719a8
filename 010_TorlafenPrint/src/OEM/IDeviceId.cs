using System;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// This interface identifies an device that is attached to a RobotPrinter.
    /// This interface also defines how one device Id which represents a device differs
    /// from another device Id that represents a different type of device.
    /// </summary>
    public interface IDeviceId : IEquatable<IDeviceId>
    {
        /// <summary>
        /// Returns the managed type of value used to Equate this Device Id to
        /// another Device Id.
        /// </summary>
        object Value { get; }
    }
}
