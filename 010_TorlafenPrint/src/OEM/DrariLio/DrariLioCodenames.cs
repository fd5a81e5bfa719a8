/*
 * Supplies the code name for each DrariLio model; CIJ4800 maps to "CIJ4800".
 */
namespace Torlafen.Print.OEM.DrariLio
{

    public class DrariLioCodenames : ReflectionSwitcher<DrariLioDevices, string>, IDrariLioSwitcher<string>
    {
        public string CIJ4800 { get; } = "CIJ4800";
    }
}
