/*
 * Byte-valued sensor modes 0 to 2. The type is not marked Flags, so each value stands alone rather
 * than being combined.
 */
namespace Torlafen.Print
{
    public enum TopOfFormSensorModes : byte
    {
        ThroughMode = 0x00,
        ReflectiveMode = 0x01,
        ContinuousMode = 0x02
    }
}
