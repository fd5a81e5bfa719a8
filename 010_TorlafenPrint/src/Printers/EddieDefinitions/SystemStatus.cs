/*
 * Maps status characters to ints; 'I' is 73, so Idle equals 73.
 */
namespace Torlafen.Print.Printers.EddieDefinitions
{
    internal enum SystemStatus : int
    {
        Idle = 'I',
        Busy = 'B',
        Printing = 'P',
        Paused = 'W',
        PowerUpCycle = 'X'
    }
}
