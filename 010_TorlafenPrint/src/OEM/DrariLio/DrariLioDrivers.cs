/*
 * Lists the driver package for each DrariLio model as a name plus DLL, INF and INI file names.
 */
namespace Torlafen.Print.OEM.DrariLio
{
    using Modules;

    public class DrariLioDrivers : ReflectionSwitcher<DrariLioDevices, IDriverInfo>, IDrariLioSwitcher<IDriverInfo>
    {
        /// <summary>
        /// CIJ4800 shares its DLL and INI names with the Syranex J2000 entry but has its own INF.
        /// </summary>
        public IDriverInfo CIJ4800 { get; } = new PrinterDriverInfo("CIJ4800", "PT_500_d.dll", "HT_CIJ4800.inf", "pt_lp500.ini");
    }
}
