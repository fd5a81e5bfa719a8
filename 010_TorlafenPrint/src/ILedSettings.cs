/*
 * Reads and sets the behaviour of the cabinet, pause and power LEDs.
 */
namespace Torlafen.Print
{
    /// <summary>
    /// Controls the LED for bluetooth, power, and error status.
    /// </summary>
    public interface ILedSettings
    {
        CabinetLedMode BlueLedMode { get; }
        CabinetLedMode GreenLedMode { get; }
        /// <summary>
        /// Intensities are byte properties that can be set one at a time.
        /// </summary>
        IPrinterProperty<byte> LedBlueCabinetIntensity { get; }
        bool LedBlueFlashOnError { get; }
        IPrinterProperty<byte> LedGreenCabinetIntensity { get; }
        bool LedGreenFlashOnError { get; }
        IPrinterProperty<byte> LedPauseIntensity { get; }
        IPrinterProperty<byte> LedPowerIntensity { get; }
        /// <summary>
        /// The modes and flash flags have getters only here and are changed together through this
        /// single call.
        /// </summary>
        bool SetCabinetLedMode(CabinetLedMode blueLedMode, CabinetLedMode greenLedMode, bool ledBlueFlashOnError, bool ledGreenFlashOnError);
    }
}
