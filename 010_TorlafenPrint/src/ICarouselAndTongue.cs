namespace Torlafen.Print
{
    /// <summary>
    /// Support for carousel and tongue motions.
    /// This is available on Eddie.
    /// </summary>
    public interface ICarouselAndTongue
    {
        /// <summary>
        /// Reports sensor values for carousel homing.
        /// </summary>
        int CarouselHomeSensorHighValue { get; }

        /// <summary>
        /// Reports sensor values for carousel homing.
        /// </summary>
        int CarouselHomeSensorLowValue { get; }

        /// <summary>
        /// Reports ADC value for carousel home.
        /// </summary>
        int CarouselHomeSensorValue { get; }

        /// <summary>
        /// Control how many positions of the tray to pass under the
        /// _Eddie tongue before printing again.
        /// </summary>
        IPrinterProperty<byte> ConsecutiveCookiesBeforePrinting { get; }

        /// <summary>
        /// Addition to user value for more accurate horizontal registration.
        /// </summary>
        IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryTopOfCookieHorizontalOffset { get; }

        /// <summary>
        /// Additional offset to account for rough Top of Cookie sensor.
        /// </summary>
        IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryTopOfCookieOffset { get; }

        /// <summary>
        /// This is a factory preset that allows the user to fine tune the
        /// carousel positions for a given printer only.
        /// </summary>
        IPrinterProperty<ushort> FactoryTrayRotationOffset { get; }

        /// <summary>
        /// How many cookie holders are on the tray.
        /// </summary>
        IPrinterProperty<byte> PositionsOnRotationTray { get; }

        /// <summary>
        /// Command the tongue to stop in or out or leave it alone.
        /// </summary>
        IPrinterProperty<TongueInOutPositions> TongueInOutPosition { get; }

        /// <summary>
        /// Additional offset to control sensitivity of the sensor.
        /// </summary>
        IPrinterProperty<sbyte> TopOfCookieLiftOffset { get; }

        /// <summary>
        /// Reports ADC value from the Top of Cookie sensor.
        /// </summary>
        int TopOfCookieSensorValue { get; }

        /// <summary>
        /// Provides information where the Tray is currently.
        /// </summary>
        int TrayPosition { get; }

        /// <summary>
        /// Reports value on the ADC from the Tray Rotation Size sensor.
        /// </summary>
        int TrayRotationSizeSensor { get; }

        /// <summary>
        /// This is a user preset that allows the user to fine tune the horizontal registration
        /// for slightly off positioning. Useful especially for Giclee printing.
        /// </summary>
        IPrinterProperty<LengthResolution<sbyte, Count300>> UserTopOfCookieHorizontalOffset { get; }

        /// <summary>
        /// This is a user preset that allows the user to fine tune the vertical registration
        /// for slightly off positioning. Useful especially for Giclee printing.
        /// </summary>
        IPrinterProperty<LengthResolution<sbyte, Count300>> UserTopOfCookieOffset { get; }

        /// <summary>
        /// User tweak to the vertical tray offset.
        /// </summary>
        IPrinterProperty<sbyte> UserTrayOffset { get; }

        /// <summary>
        /// Sends a test for the Tongue Up Down command.
        /// </summary>
        /// <returns></returns>
        bool SendTongueUpDownTest();

        /// <summary>
        /// Sends a test for the Top of Cookie command.
        /// </summary>
        /// <returns></returns>
        bool SendTopOfCookieTest();

        /// <summary>
        /// Sends the tray rotate argument.
        /// </summary>
        /// <returns></returns>
        bool SendTrayRotation();

        /// <summary>
        /// Sends the tray rotation calibration command.
        /// </summary>
        /// <returns></returns>
        bool SendTrayRotationCalibration();

        /// <summary>
        /// Toggles the tongue position.
        /// </summary>
        /// <returns></returns>
        bool ToggleTongueUpDownPosition();
    }
}
