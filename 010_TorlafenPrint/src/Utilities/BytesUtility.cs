/*
 * Converts between byte arrays and blittable structs by pinning the array and marshaling across
 * it. If the struct type carries an EndianAttribute, the bytes are adjusted with
 * RespectEndianness, before marshaling when reading and after marshaling when writing.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Torlafen.Print.Utilities
{
  internal class BytesUtility
  {
    public static T BytesToStruct<T>(byte[] rawData)
       where T : struct
    {
      T result = default(T);
      var endianness = GetEndianAttribute<T>();
      if (endianness != null)
      {
        // The clone is made only when an EndianAttribute exists, so the caller's array never
        // reaches RespectEndianness.
        rawData = (byte[])rawData.Clone();
      }
      endianness?.RespectEndianness(typeof(T), rawData);

      // Pinning byte array in memory 
      GCHandle hRawData = GCHandle.Alloc(rawData, GCHandleType.Pinned);
      try
      {
        // Get the address of structure object data
        IntPtr pRawData = hRawData.AddrOfPinnedObject();

        // Overlaying structure object on byte array
        result = (T)Marshal.PtrToStructure(pRawData, typeof(T));

      }
      finally
      {
        // Freeing the handle in finally unpins the array even when marshaling throws.
        hRawData.Free();
      }

      return result;
    }

    public static byte[] StructToBytes<T>(T data)
      where T : struct
    {
      // The buffer length is the struct's unmanaged size, which can differ from its managed size.
      byte[] result = new byte[Marshal.SizeOf(data)];
      GCHandle hResult = GCHandle.Alloc(result, GCHandleType.Pinned);
      try
      {
        IntPtr pResult = hResult.AddrOfPinnedObject();
        Marshal.StructureToPtr(data, pResult, false);
      }
      finally
      {
        hResult.Free();
      }

      var endianness = GetEndianAttribute<T>();
      endianness?.RespectEndianness(typeof(T), result);
      return result;
    }

    private static EndianAttribute GetEndianAttribute<T>()
    {
      // Only attributes declared on T itself are read, not inherited ones, and FirstOrDefault
      // yields null when none is present.
      return (EndianAttribute)typeof(T).GetCustomAttributes(typeof(EndianAttribute), false).FirstOrDefault();
    }
  }
}
