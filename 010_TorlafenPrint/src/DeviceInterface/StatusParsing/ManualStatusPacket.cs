/*
 * Status packet that takes its record type as a constructor argument and keeps it fixed from then
 * on.
 */
using System.Collections.Generic;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Print.DeviceInterface.StatusParsing
{
    public class ManualStatusPacket : StatusPacket
    {
        public ManualStatusPacket(IReadOnlyList<byte> bytes, char recordType)
            :base(bytes)
        {
            RecordType = recordType;
        }

        public override char RecordType { get; }
    }
}
