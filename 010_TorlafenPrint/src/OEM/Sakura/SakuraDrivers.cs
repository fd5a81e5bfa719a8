/*
 * Describes the driver package for each Sakura model as a name plus DLL, INF and INI file names.
 * The two cassette models share pt_Cassette.ini but use different DLL and INF files.
 */
namespace Torlafen.Print.OEM.Sakura
{
    using Modules;

    public class SakuraDrivers : ReflectionSwitcher<SakuraDevices, IDriverInfo>, ISakuraSwitcher<IDriverInfo>
    {
        public IDriverInfo SmartWriteCassette { get; } = new PrinterDriverInfo("Cassette Printer", "PT_Cassette_d.dll", "Cassette.inf", "pt_Cassette.ini");

        public IDriverInfo SmartWriteCassetteEvo { get; } = new PrinterDriverInfo("SmartWrite Cassette Printer", "PT_Cass_SW_d.dll", "CassetteSW.inf", "pt_Cassette.ini");

        public IDriverInfo SmartWriteSlide { get; } = new PrinterDriverInfo("Slide Printer", "pt_slide_d.dll", "slide.inf", "pt_Slide.ini");
    }
}
