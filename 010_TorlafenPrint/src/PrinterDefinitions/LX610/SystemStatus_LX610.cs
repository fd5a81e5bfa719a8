namespace Torlafen.Print.PrinterDefinitions.LX610
{
    internal enum SystemStatus_LX610
    {
        Idle = 'I',//0x49,
        Busy = 'B',//0x42,
        Printing = 'P',//0x50,
        CoverOpen = 'C',//0x43,
        Paused = 'W',//in STMicro code documentation this is handled by the same method as printing (whereas busy is an alternate method)
        PowerUpCycle = 'X',
        Cutting = 'K',
        PreparingPrint = 'p'
    }
}
