/*
 * Declares command-building contracts for RFID stock handling and for the virtual Feed, Pause and
 * Unload buttons, plus name-only enums for the BRI command set and its response codes. Each
 * contract method returns a TCommand instead of doing any I/O, so building a command and sending
 * it are separate steps.
 */
using Torlafen.Print.PrinterDefinitions;
using Optional;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Connection.Commands
{
    /// <summary>
    /// The constraint requires every RFID command type to implement IPrinterCommand;
    /// IVirtualButtonContract puts no constraint on its TCommand.
    /// </summary>
    public interface IRfidCommands<TCommand> where TCommand : IPrinterCommand
    {
        TCommand MoveTag(int stepCount);
        TCommand MoveToRfidRead();
        TCommand RfidMessage(string message);
        TCommand AntennaPosition(int counts);
        TCommand PresentLabel();
        TCommand UnpresentLabel();
    }

    public interface IVirtualButtonContract<TCommand>
    {
        TCommand FeedButtonCommand();
        TCommand PauseButtonCommand();
        TCommand UnloadButtonCommand();
    }

    /// <summary>
    /// No member has an explicit value, so each takes its declaration index: ADERR is 0 and WROK is
    /// 11. Reordering the members changes any stored or compared numbers.
    /// </summary>
    public enum BriResponseCodes
    {
        ADERR,
        CKERR,
        ERASEERR,
        ERASEOK,
        ERR,
        MERR,
        NOTAG,
        PVERR,
        PWERR,
        RDERR,
        WRERR,
        WROK
    }

    /// <summary>
    /// The 32 names are in alphabetical order and take implicit values 0 to 31. Inserting a new
    /// name in order shifts the value of every later member.
    /// </summary>
    public enum BriCommands
    {
        ATTRIBUTE,
        BRIVER,
        CAPABILITIES,
        DIAGNOSTICS,
        ERASE,
        FACDFLT,
        FLEXQUERY,
        HELP,
        HWCC,
        HWID,
        HWPROD,
        HWREGION,
        HWVER,
        KILLTAG,
        LOCK,
        PING,
        PLATDFLT,
        PRESET,
        PRINT,
        PROTECT,
        READ,
        READGPIO,
        REPEAT,
        RESET,
        SET,
        SWVER,
        TRIGGER,
        TRIGGERQUEUE,
        TRIGGERREADY,
        VERSION,
        WRITE,
        WRITEGPO
    }
}
