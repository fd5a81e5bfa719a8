/*
 * Maps each DrariLio model to the .NET type that implements it, here the CIJ4800 class.
 */
namespace Torlafen.Print.OEM.DrariLio
{

    public class DrariLioConcreteTypes : ReflectionSwitcher<DrariLioDevices, System.Type>, IDrariLioSwitcher<System.Type>
    {
        public System.Type CIJ4800 { get; } = typeof(CIJ4800);
    }
}
