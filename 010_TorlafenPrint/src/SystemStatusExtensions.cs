/*
 * Only CoverOpen, Idle and Paused count as not busy. Every other SystemStatus value falls to the
 * default and reports busy.
 */
using Torlafen.Print.Printers;

namespace Torlafen.Print
{
    public static class SystemStatusExtensions
    {
        public static bool NotBusy(this SystemStatus status)
        {
            switch (status)
            {
                case SystemStatus.CoverOpen:
                case SystemStatus.Idle:
                case SystemStatus.Paused:
                    return true;
                default: return false;
            }
        }
    }
}
