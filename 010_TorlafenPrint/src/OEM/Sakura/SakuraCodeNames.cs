/*
 * Gives each Sakura model its code name. These strings equal the driver names in SakuraDrivers;
 * for example, SmartWriteSlide is "Slide Printer" in both.
 */
namespace Torlafen.Print.OEM.Sakura
{

    public class SakuraCodeNames : ReflectionSwitcher<SakuraDevices, string>, ISakuraSwitcher<string>
    {
        public string SmartWriteCassetteEvo { get; } = "SmartWrite Cassette Printer";

        public string SmartWriteCassette { get; } = "Cassette Printer";

        public string SmartWriteSlide { get; } = "Slide Printer";
    }
}
