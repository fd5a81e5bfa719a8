/*
 * Maps a printer family's status and command types onto cassette operations. Getters read one
 * byte, or the forwarded autoloader status, from a status value. Do and Set methods build commands
 * without sending them.
 */
using Torlafen.Print.PrinterDefinitions.Autoloader;
using Torlafen.Print.PrinterDefinitions;
using System.Collections.Generic;

namespace Torlafen.Print.Modules.Autoloader
{
    /// <summary>
    /// API contract
    /// </summary>
    public interface ICassettePrinterContract<TStatus,TCommand>
    {
        TCommand DoForwardCommand(IEnumerable<byte> command);

        TCommand DoLoadAndEjectCassette();
        TCommand DoSetRobotDisplay(ByteSequence displayBytes);
        ForwardedAutoloaderStatus GetAutoloaderStatus(TStatus status);
        byte GetCassetteInSensorHigh(TStatus status);
        byte GetCassetteInSensorLow(TStatus status);
        /// <summary>
        /// Returns the raw byte; casting it to CassetteLoadModes gives Manual for 0 and Auto for 1,
        /// and any other byte has no named member.
        /// </summary>
        byte GetCassetteLoadMode(TStatus status);
        byte GetCassetteLoadTimer(TStatus status);
        byte GetCassetteSensorTestValue(TStatus status);
        byte GetPrintStatus(TStatus status);
        TCommand SetCassetteLoadMode(byte value);
        TCommand SetCassetteLoadTimer(byte value);
    }
}
