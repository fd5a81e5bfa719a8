/*
 * Holds the wanted private printer options and applies them to a PrinterSettings object by editing
 * its DEVMODE through the injected factory.
 */
using System;
using System.Drawing.Printing;

namespace Torlafen.Print.Modules
{
    public class PrivateDevModeValues
    {
        /// <summary>
        /// When a caller sets no value, these defaults apply: bidirectional on, automatic ICC
        /// colour matching, high-speed quality, saturation 95, and no rotation or mirroring.
        /// </summary>
        public bool BidirectionalPrinting { get; set; } = true;

        public ColorMatch ColorMatch { get; set; } = ColorMatch.ICC_Auto;

        public Quality Quality { get; set; } = Quality.HighSpeed;

        public int Saturation { get; set; } = 95;
        public bool RotateImage180 { get; set; } = false;
        public bool MirrorImage { get; set; } = false;
    }

    class HopperRobot
    {
        public HopperRobot()
        {

        }
    }

    public class PrintModule : IPrintModule
    {
        public PrintModule(IDevModeFactory factory)
        {
            Factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }
        IDevModeFactory Factory { get; }
        public void SetPrivateSettings(PrinterSettings settings, PrivateDevModeValues values)
        {
            using (var devMode = Factory.FromPrinterSettings(settings))
            {
                // Enum values are cast to int and then stored as one byte each, so their numeric
                // values must lie in 0–255.
                devMode.Quality = (int)values.Quality;
                devMode.ColorMatch = (int)values.ColorMatch;
                devMode.Saturation = values.Saturation;
                devMode.BidirectionalPrinting = values.BidirectionalPrinting;
                devMode.RotateImage180 = values.RotateImage180;
                devMode.MirrorImage = values.MirrorImage;
                // This runs inside the using block so the edits are written before Dispose unlocks
                // and frees the handle.
                Factory.ToPrinterSettings(settings, devMode);
            }
        }
    }  
}
