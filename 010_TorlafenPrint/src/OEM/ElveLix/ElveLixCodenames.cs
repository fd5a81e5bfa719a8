/*
 * Code name for each ElveLix model, read by the reflection switch from the property named like the
 * model.
 */
namespace Torlafen.Print.OEM.ElveLix
{

    public class ElveLixCodenames : ReflectionSwitcher<ElveLixDevices, string>, IElvelixSwitcher<string>
    {
        public string IColor200 { get; } = "iColor 200";

        public string IColor250 { get; } = "IColor 250";
    }
}
