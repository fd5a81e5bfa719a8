using Torlafen.Print.PrinterDefinitions.Freddie;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Printers.Freddie
{
    /// <summary>
    /// The state of the frosting printer is the HPGL engine status character of status B.
    /// </summary>
    public class FreddieStatusContract : IManagedContract<FreddieCombinedStatus>
    {
        public bool HasPowerupButton => false;

        public SystemStatus ParseStatus(FreddieCombinedStatus status) => SystemState(status).ParseSystemStatus();

        public char SystemState(FreddieCombinedStatus status) => status.StatusB.StatusOfHpglEngine;
    }
}
