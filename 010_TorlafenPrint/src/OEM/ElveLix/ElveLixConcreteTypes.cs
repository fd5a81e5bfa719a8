/*
 * Printer class for each ElveLix model, returned by the reflection switch from the property named
 * like the enum member.
 */
namespace Torlafen.Print.OEM.ElveLix
{

    public class ElveLixConcreteTypes : ReflectionSwitcher<ElveLixDevices, System.Type>, IElvelixSwitcher<System.Type>
    {
        public System.Type IColor200 { get; } = typeof(IColor200);

        public System.Type IColor250 { get; } = typeof(IColor250);
    }
}
