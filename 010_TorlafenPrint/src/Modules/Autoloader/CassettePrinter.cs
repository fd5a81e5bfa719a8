/*
 * Declares the cassette-autoloader printer surface. ICassettePrinter extends the ribbon printer
 * with an autoloader device and a cassette property group. ICassettePrinterProperties mixes
 * writable printer properties with plain readings from the printer. RobotMoveCommands and
 * CassetteLoadModes are byte-backed, so a member converts directly to the single byte a command
 * builder takes, such as the moveCode of PerformRobotMovement or the value of SetCassetteLoadMode.
 */
using System.Threading.Tasks;
using Optional;
using Torlafen.Print.Printers.Cassette;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers.Autoloader;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.Autoloader;
using Torlafen.Print.Primitives.IntegerResolution;
using Torlafen.Print.Utilities;
using Torlafen.Print.Primitives.IntegerResolution.Granularity;
using UnitsNet.Units;
using UnitsNet;

namespace Torlafen.Print.Modules.Autoloader
{
    /// <summary>
    /// Used for Autoloader Cassettes.
    /// </summary>
    public interface ICassettePrinter : Ribbon.IRibbonPrinter
    {
        /// <summary>
        /// Holds the autoloader device. Its status type, ForwardedAutoloaderStatus, is what
        /// ICassettePrinterContract.GetAutoloaderStatus reads out of a printer status.
        /// </summary>
        ForwardedAutoloader AutoloaderDevice { get; }
        ICassettePrinterProperties CassetteProperties { get; }
    }

    public interface ICassettePrinterProperties
    {
        /// <summary>
        /// Read-write through IPrinterProperty, unlike the three sensor bytes below, which are
        /// get-only plain values.
        /// </summary>
        IPrinterProperty<TimeResolution<byte, Count50>> AutoLoadDelay { get; }
        /// <summary>
        /// The contract exposes matching getters for the three sensor bytes,
        /// GetCassetteInSensorHigh, GetCassetteInSensorLow and GetCassetteSensorTestValue, but no
        /// setters.
        /// </summary>
        byte CassetteInSensorHigh { get; }
        byte CassetteInSensorLow { get; }
        byte CassetteSensorTestValue { get; }
        IPrinterProperty<CassetteLoadModes> CassetteLoadMode { get; }
        PrintStatus_Cassette PrintingStatus { get; }
        IPrinterProperty<DisplayString> RobotDisplayString { get; }

        /// <summary>
        /// May complete after a variable amount of time. Limit is 5 seconds.
        /// </summary>
        Task<bool> LoadAndEjectCassetteAsync();
    }

    /// <summary>
    /// Values run from 0x81 to 0x9A with 0x95 and 0x98 unused, so casting an arbitrary byte can
    /// give a value with no named member; Enum.IsDefined reports that case.
    /// </summary>
    public enum RobotMoveCommands : byte
    {
        MoveToBIN1 = 0x81,
        MoveToBIN2 = 0x82,
        MoveToBIN3 = 0x83,
        MoveToBIN4 = 0x84,
        CheckBIN1Level = 0x85,
        CheckBIN2Level = 0x86,
        CheckBIN3Level = 0x87,
        CheckBIN4Level = 0x88,
        MoveBIN1ToHome = 0x89,
        MoveBIN2ToHome = 0x8A,
        MoveBIN3ToHome = 0x8B,
        MoveBIN4ToHome = 0x8C,
        MoveToSwingHome = 0x8D,
        MoveBIN1ToBIN4 = 0x8E,
        MoveCasTypeToPrinter = 0x8F,
        PickAtPosition = 0x90,
        CheckAllBINLevels = 0x91,
        SolenoidOnTest = 0x92,
        DropAtPosition = 0x93,
        DropAtHome = 0x94,
        MoveToIdle = 0x96,
        LoadCassetteToPrinter = 0x97,
        HoverHigh = 0x99,
        HoverLow = 0x9A
    }

    /// <summary>
    /// Manual is 0, so default(CassetteLoadModes) and a zero byte both mean Manual.
    /// </summary>
    public enum CassetteLoadModes : byte
    {
        Manual = 0,
        Auto = 1
    }
}
