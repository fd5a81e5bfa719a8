/*
 * A single step that takes a block of raw status bytes and returns a bool result for that block.
 */
using System.Collections.Generic;

namespace Torlafen.Print.DeviceInterface.StatusCache
{
    public interface IStatusProcessor
    {
        bool ProcessStatus(IReadOnlyList<byte> bytes);
    }
}
