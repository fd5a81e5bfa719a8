/*
 * Prints an image scaled to the page bounds, without keeping its aspect ratio. The image is either
 * a System.Drawing Image given directly or an IBitmapImage converted on demand.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using Torlafen.Common.SystemWrap;

namespace Torlafen.Common.Printing
{
    public class ImagePrint
    {
        private Image _image;

        public ImagePrint(IBitmapImage imageToPrint)
        {
            Backing = imageToPrint;
        }

        public ImagePrint(Image image)
        {
            Image = image;
        }

        private IBitmapImage Backing { get; }

        public Image Image
        {
            // Without an assigned image, each read asks Backing for a fresh conversion.
            get => _image ?? Backing.GetDrawingImage();
            set => _image = value;
        }

        /// <summary>
        /// The signature matches a PrintPage event handler, so it can be attached to that event
        /// directly.
        /// </summary>
        public void PrintCallback(Object sender, PrintPageEventArgs e)
        {
            var imageSize = e.PageSettings.Bounds;

            e.Graphics.DrawImage(Image, new RectangleF(0, 0, imageSize.Width, imageSize.Height));
        }
    }
}
