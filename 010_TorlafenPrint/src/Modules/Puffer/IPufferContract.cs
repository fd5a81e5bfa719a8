
/*
 * Reads puffer state from a status and builds commands. The two flag setters take the current
 * status with the new bool. The byte and sbyte setters take only the value, and pressurize and
 * release take nothing.
 */
namespace Torlafen.Print.Modules.Puffer
{
    /// <summary>
    /// API contract
    /// </summary>
    public interface IPufferContract<TStatus, TCommand>
    {
        bool GetAirBurstFlag(TStatus status);
        bool GetAirBurstOnFirstSlideFlag(TStatus status);
        byte GetAirBurstPressureTarget(TStatus status);
        byte GetCurrentAirPressure(TStatus status);
        /// <summary>
        /// The high-pressure offsets are signed, -128 to 127, matching the sbyte-backed length
        /// properties in IPufferModule.
        /// </summary>
        sbyte GetHighPressureHorizontalOffset(TStatus status);
        sbyte GetHighPressureTopOfFormOffset(TStatus status);
        byte GetPufferDelay(TStatus status);
        TCommand Pressurize();
        TCommand ReleasePressure();
        TCommand SetAirBurstFlag(TStatus status, bool enabled);
        TCommand SetAirBurstOnFirstSlideFlag(TStatus status, bool enabled);
        TCommand SetAirBurstPressureTarget(byte value);
        TCommand SetHighPressureHorizontalOffset(sbyte value);
        TCommand SetHighPressureTopOfFormOffset(sbyte value);
        TCommand SetPufferDelay(byte value);
    }


}
