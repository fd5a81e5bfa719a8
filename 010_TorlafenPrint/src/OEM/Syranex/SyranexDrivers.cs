/*
 * Describes the Syranex driver packages. J2000 reuses PT_500_d.dll and pt_lp500.ini, as DrariLio
 * CIJ4800 does, while J4000 has its own DLL, INF and INI files.
 */
namespace Torlafen.Print.OEM.Syranex
{
    using Modules;

    public class SyranexDrivers : ReflectionSwitcher<SyranexDevices, IDriverInfo>, ISyranexSwitcher<IDriverInfo>
    {
        public IDriverInfo J2000 { get; } = new PrinterDriverInfo("J2000", "PT_500_d.dll", "pt_Label500.inf", "pt_lp500.ini");

        public IDriverInfo J4000 { get; } = new PrinterDriverInfo(nameof(J4000), "J4000_d.dll", "J4000.inf", "J4000.ini");
    }
}
