/*
 * Extends IReadDevice with an event that gives subscribers each block of received bytes.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Print.DeviceInterface
{
    public interface IForwardReadData : IReadDevice
    {
        event EventHandler<IReadOnlyList<byte>> DataReceived;
    }
}
