/*
 * Holds one status member as StatusDump reports it: its byte offset, its field name, and its hex,
 * decimal and ASCII renderings. Its values are fixed at construction, and StatusDump creates them.
 */
using System.Diagnostics;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// A single member of a device status structure, formatted for display.
   /// </summary>
   [DebuggerDisplay("{Offset}:{Name}:{HexString}:{DecimalString}:{AsciiString}")]
   public class StatusField
   {
      internal StatusField(int offset, string name, string hex, string dec, string ascii)
      {
         Offset = offset;
         Name = name;
         HexString = hex;
         DecimalString = dec;
         AsciiString = ascii;
      }

      public string AsciiString { get; }

      public string DecimalString { get; }

      public string HexString { get; }

      public string Name { get; }

      public int Offset { get; }
   }
}
