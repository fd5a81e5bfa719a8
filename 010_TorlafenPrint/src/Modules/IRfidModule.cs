/*
 * RFID access for a printer. Stock position is read from properties, and tags are read and written
 * asynchronously by memory segment. FieldStrengthChanged is an event raised by the implementation.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Primitives.IntegerResolution;
using Torlafen.Print.Primitives.IntegerResolution.Granularity;
using Torlafen.Print.PrinterDefinitions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnitsNet;

namespace Torlafen.Print.Modules
{
    /// <summary>
    /// Values run 0 to 3; RESERVED is 0 and so the default.
    /// </summary>
    public enum Segment
    {
        RESERVED = 0x00,
        EPC = 0x01,
        TID = 0x02,
        USER = 0x03
    }

    public interface IRfidModule
    {
        event EventHandler FieldStrengthChanged;
        double AntennaPosition { get; }
        bool IsStockAtTopOfForm { get; }
        bool IsStockFed { get; }
        bool IsStockPresented { get; }
        double RelativeTagLocation { get; }

        Task<int> GetFieldStrength();
        /// <summary>
        /// MoveTag takes an inch distance, whereas MoveTagTo takes a target location, a double like
        /// RelativeTagLocation.
        /// </summary>
        Task<bool> MoveTag(double inchesToFeed);
        Task<bool> MoveTagTo(double relativeLocation);
        Task<bool> MoveTagToRfidLocation();
        /// <summary>
        /// Returns a sequence of hex strings rather than one value, so a single read can yield zero
        /// or several results.
        /// </summary>
        Task<IEnumerable<HexString>> ReadEpcTag(int attempts);
        Task<IEnumerable<HexString>> ReadTag(Segment segment, int startByte, int numberOfBytes, int attempts);
        Task<bool> SendPresentCommand();
        Task<bool> SendUnpresentCommand();
        Task<bool> SetAntennaPosition(double inchOffset);
        Task<bool> SetFieldStrength(int value);

 
        Task<bool> WriteEpcTag(HexString hexDataToWrite, int attempts);
        /// <summary>
        /// Unlike WriteEpcTag, WriteTag names the segment, start byte and byte count explicitly.
        /// </summary>
        Task<bool> WriteTag(Segment segment, HexString hexDataToWrite, int startByte, int numberOfBytes, int attempts);
    }
}
