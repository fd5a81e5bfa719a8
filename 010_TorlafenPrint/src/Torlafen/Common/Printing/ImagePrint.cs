/*
 * Draws one image onto a print page, taking it either directly as a drawing image or from a
 * wrapped bitmap that is converted when read.
 */
namespace Torlafen.Common.Printing {
    class ImagePrint {
        public ImagePrint(Torlafen.Common.SystemWrap.IBitmapImage imageToPrint) {
            Backing = imageToPrint;
        }

        public ImagePrint(System.Drawing.Image image) {
            Image = image;
        }
        

        Torlafen.Common.SystemWrap.IBitmapImage Backing { get; }
        System.Drawing.Image _image;

        public System.Drawing.Image Image
        {
            // A set image takes precedence; otherwise each read asks the wrapped bitmap to convert
            // again.
            get { return _image ?? (Backing.GetDrawingImage()); }
            set { _image = value; }
        }
        public void PrintCallback(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
            // Stretches the image to the full page bounds, so margins and the image's aspect ratio
            // are not kept.
            System.Drawing.RectangleF printableSpace = e.PageSettings.Bounds;
            e.Graphics.DrawImage(Image, 0, 0, printableSpace.Width, printableSpace.Height);
        }
    }
}
