namespace Torlafen.Print
{
    public interface IEddieSettings: ILedSettings, ICarouselAndTongue
    {
        /// <summary>
        /// Returns the position (position) the carrier is currently in.
        /// </summary>
        int CarrierPosition { get; }

        /// <summary>
        /// Gets the shelf life information such as date and time manufactured.
        /// </summary>
        DateWithExpiration CartridgeShelfLife { get; }

        IPrinterProperty<bool> EnableFullTrayScan { get; }

        IPrinterProperty<byte> FanOnTime { get; }

        /// <summary>
        /// Only supported on Eddie printers.
        /// </summary>
        IPrinterProperty<byte> FeedSpeed { get; }

        IPrinterProperty<bool> HalfSpeedPrintingEnabled { get; }

        /// <summary>
        /// Carousel can lose electrical power if the emergency
        /// stop button is pushed.  If the carousel is connected
        /// and this is set to true, when the printer is starting
        /// up it will rerun the carousel intialization sequence
        /// to ensure it's in a good home position.
        ///
        /// If set to false, the startup sequence will not attempt
        /// to rerun the carousel operation.
        /// </summary>
        IPrinterProperty<bool> InitializeCarouselPositionOnReset { get; }

        /// <summary>
        /// Returns true if the carousel print tray is connected.
        /// </summary>
        bool IsCarouselConnected { get; }

        /// <summary>
        /// Lets the carousel come around a second time if tray is being sent to waste
        /// to keep carrier clean by driving laterally from the tapered edge.
        /// </summary>
        IPrinterProperty<byte> ReverseSpeed { get; }

        /// <summary>
        /// Forces the printer to perform an initial reverse at the start
        /// of the scanning to check the tray position.
        /// </summary>
        IPrinterProperty<bool> TopOfCookieScanEnabled { get; }

        /// <summary>
        /// The warning status after the last print.
        /// </summary>
        int WarningStatus { get; }
    }
}
