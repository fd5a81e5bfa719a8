/*
 * Maps status letters to ints; Unknown, 'Y', has the value 89.
 */
namespace Torlafen.Print.Printers.IP60Definitions
{
    public enum SystemStatus_IP60 : int
    {
        Idle = 'I',

        Busy = 'B',

        Printing = 'P',

        Paused = 'W',

        PowerUpCycle = 'X',

        Unknown = 'Y'
    }
}
