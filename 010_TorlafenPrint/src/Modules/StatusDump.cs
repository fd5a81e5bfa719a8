/*
 * Builds a readable dump of a device status struct. Reflection walks the struct's fields and finds
 * each field's byte offset with Marshal.OffsetOf. Each value is turned into bytes and then into
 * hex, decimal and ASCII text, stored as a StatusField. Nested ForwardedAutoloaderStatus values
 * are expanded recursively, with the parent offset added. FromStatusObject pairs those fields with
 * the raw status bytes. WriteStatusDumpString prints the bytes in rows, followed by one aligned
 * line per field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.Autoloader;

namespace Torlafen.Print.Modules
{
   public class StatusDump
   {
      /// <summary>
      /// startingOffset is added to every offset. A nested struct at offset 20 holding a field at 4
      /// reports that field at 24. Only ForwardedAutoloaderStatus values recurse; every other value
      /// becomes one field through GetMonoField.
      /// </summary>
      public static IEnumerable<StatusField> GetFieldsForStruct<TStatus>(TStatus status, int startingOffset = 0)
      {
         var typeDef = typeof(TStatus);
         // Private instance fields are included, static ones are not. The listing follows the
         // order GetFields returns, which reflection does not promise to be offset order.
         var fields = typeDef.GetFields(System.Reflection.BindingFlags.Instance |
                                        System.Reflection.BindingFlags.Public |
                                        System.Reflection.BindingFlags.NonPublic);
         var fieldsToReturn = new List<StatusField>();
         foreach (var field in fields)
         {
            var offset = Marshal.OffsetOf(typeof(TStatus), field.Name).ToInt32() + startingOffset;
            var objectValue = field.GetValue(status);
            IEnumerable<StatusField> toReturn = objectValue switch
            {
               ForwardedAutoloaderStatus autoloader => GetFieldsForStruct(
                  autoloader, offset),
               _ => GetMonoField(field, offset, objectValue).Yield()
            };
            fieldsToReturn.AddRange(toReturn);
         }
         return fieldsToReturn;
      }

      /// <summary>
      /// Each branch unboxes through object to the exact underlying type, because unboxing an enum
      /// to any other integer type throws. Wider types use BitConverter, so byte order follows the
      /// machine; a ushort enum valued 0x0102 gives 02 01 on little-endian hardware.
      /// </summary>
      public static IEnumerable<byte> EnumComposition(Enum e)
      {
         var type = Enum.GetUnderlyingType(e.GetType());
         if (type == typeof(byte))
         {
            return new[] { (byte)(object)e };
         }
         if (type == typeof(sbyte))
         {
            return new[] { (byte)(sbyte)(object)e };
         }
         if (type == typeof(short))
         {
            return BitConverter.GetBytes((short)(object)e);
         }
         if (type == typeof(ushort))
         {
            return BitConverter.GetBytes((ushort)(object)e);
         }
         if (type == typeof(int))
         {
            return BitConverter.GetBytes((int)(object)e);
         }
         if (type == typeof(uint))
         {
            return BitConverter.GetBytes((uint)(object)e);
         }
         if (type == typeof(long))
         {
            return BitConverter.GetBytes((long)(object)e);
         }
         if (type == typeof(ulong))
         {
            return BitConverter.GetBytes((ulong)(object)e);
         }
         // Enums backed by char or bool, or any type not listed above, end here.
         throw new ArgumentException($"Cannot convert enum to bytes. [EnumType: {e.GetType()}] [EnumValue: {e}]");
      }

      /// <summary>
      /// statusBytes are stored as given and are never compared with the fields.
      /// </summary>
      public static StatusDump FromStatusObject<TStatus>(TStatus status, byte[] statusBytes)
      {
         var toReturn = GetFieldsForStruct(status);
         return new StatusDump(statusBytes, toReturn.ToArray());
      }

      public static string GetAsciiString(IEnumerable<byte> bytes)
      {
         // ASCIIEncoding turns any byte above 0x7F into '?'.
         var ascii = new System.Text.ASCIIEncoding();
         return ascii.GetString(bytes.ToArray());
      }

      private StatusDump(byte[] statusBytes, StatusField[] fields)
      {
         StatusBytes = statusBytes;
         Fields = fields;
      }

      public StatusField[] Fields { get; }

      public byte[] StatusBytes { get; }

      public string WriteStatusDumpString()
      {
         var sb = new StringBuilder();
         sb.AppendLine("Status Bytes:");
         var toDump = StatusBytes as IEnumerable<byte>;
         // Each pass prints the next 16 bytes and skips past them; 40 bytes give rows of 16, 16
         // and 8. The Any check keeps Aggregate from running on an empty row, where it would
         // throw.
         while (toDump.Any())
         {
            var toPrint = toDump.Take(16)
                                .Select(b => b.ToString("X2"))
                                .Aggregate((a, b) => a + " " + b);
            sb.AppendLine(toPrint);
            toDump = toDump.Skip(16);
         }
         sb.AppendLine("");
         sb.AppendLine("Status Members:");
         // Fields must not be empty, since Max throws on an empty sequence. Column widths are the
         // longest entry plus fixed gaps.
         var offsetMax = Fields.Max(s => s.Offset.ToString().Length);
         var nameMax = Fields.Max(s => s.Name.Length);
         var asciiMax = Fields.Max(s => s.AsciiString.Length);
         var hexMax = Fields.Max(s => s.HexString.Length);
         var decStringMax = Fields.Max(s => s.DecimalString.Length);
         foreach (var member in Fields)
         {
            // NULs from zero-padded char or byte arrays are removed before printing. The ASCII
            // column width was measured before that removal.
            var ascii = member.AsciiString.Replace("\0", string.Empty);
            sb.AppendLine(
               member.Offset.ToString().PadRight(offsetMax+1) +
               member.Name.PadRight(nameMax + 3) +
               ascii.PadRight(asciiMax) +
               member.HexString.PadRight(hexMax + 4) +
               member.DecimalString.PadRight(decStringMax + 4));
         }
         return sb.ToString();
      }

      private static string GetDecimalArray(IEnumerable<byte> bytesToParse)
      {
         return bytesToParse.Select(i => $"{i}").AggregateString();
      }

      private static string GetDecimalValue(object value)
      {
         // N0 adds group separators for the current culture, so 1234 shows as "1,234" in en-US.
         // Values of long, ulong and enum types use ToString instead, so an enum shows its name.
         return value switch
         {
            byte b => b.ToString("N0"),
            sbyte b => b.ToString("N0"),
            short s => s.ToString("N0"),
            ushort s => s.ToString("N0"),
            int i => i.ToString("N0"),
            uint i => i.ToString("N0"),
            _ => value.ToString()
         };
      }

      private static string GetHexString(IEnumerable<byte> bytesToParse)
      {
         return bytesToParse.Select(i => $"{i:X2}").AggregateString();
      }

      private static StatusField GetMonoField(System.Reflection.FieldInfo field, int offset, object value)
      {
         var name = field.Name;
         // Only byte and char arrays count as non-numeric. They get a per-byte decimal listing
         // instead of a single number.
         var isNumeric = value switch
         {
            byte[] _ => false,
            char[] _ => false,
            var _ => true
         };
         var valAsBytes = value switch
         {
            byte[] arr => arr.Select(b => b),
            char[] arr => arr.Select(c => (byte)c),
            short i => BitConverter.GetBytes(i),
            ushort i => BitConverter.GetBytes(i),
            int i => BitConverter.GetBytes(i),
            uint i => BitConverter.GetBytes(i),
            long i => BitConverter.GetBytes(i),
            ulong i => BitConverter.GetBytes(i),
            byte i => new[] { i },
            sbyte i => new[] { (byte)i },
            char i => new[] { (byte)i },
            Enum i => EnumComposition(i),
            var _ => throw new ArgumentException($"Cannot convert value to bytes. [ValueType: {value.GetType()}] [Value: {value}]")
         };
         return new StatusField(offset, name, GetHexString(valAsBytes),
                                isNumeric ? GetDecimalValue(value) : GetDecimalArray(valAsBytes),
                                GetAsciiString(valAsBytes));
      }
   }
}
