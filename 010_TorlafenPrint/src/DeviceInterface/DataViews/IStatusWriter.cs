/*
 * Exposes a device's status as raw bytes or as a StatusDump. The TextWriter method is marked
 * Obsolete, so any call to it produces a compiler warning.
 */
using System;
using System.IO;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.DeviceInterface.DataViews
{
    public interface IStatusWriter
    {
        byte[] GetStatusBytes();
        Modules.StatusDump GetStatusDump();

        [Obsolete]
        void WriteStatusData(TextWriter writer);
    }
}
