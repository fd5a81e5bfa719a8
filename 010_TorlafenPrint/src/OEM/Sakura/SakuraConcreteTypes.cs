/*
 * Maps each of the three Sakura models to its implementing class. The property names drop the
 * underscore of the class names, for example SmartWriteCassetteEvo maps to SmartWrite_CassetteEvo.
 */
namespace Torlafen.Print.OEM.Sakura
{

    public class SakuraConcreteTypes : ReflectionSwitcher<SakuraDevices, System.Type>, ISakuraSwitcher<System.Type>
    {
        public System.Type SmartWriteCassette { get; } = typeof(SmartWrite_Cassette);

        public System.Type SmartWriteCassetteEvo { get; } = typeof(SmartWrite_CassetteEvo);

        public System.Type SmartWriteSlide { get; } = typeof(SmartWrite_Slide);
    }
}
