/*
 * Test double for IBitmapImage that keeps only dimensions, a path and a cached flag, with no pixel
 * data behind it.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

using Torlafen.Common.Model.Utilities;

namespace Torlafen.Common.SystemWrap {
    using Int32Rect = System.Windows.Int32Rect;
    using Point = System.Windows.Point;
    

    internal class MockBitmapImage : IBitmapImage {
        /// <summary>
        /// Dimensions are stored exactly as given, including fractional values.
        /// </summary>
        public MockBitmapImage(double width, double height) {
            PixelHeight = height;
            PixelWidth = width;
        }

        public double PixelHeight { get; set; }
        public double PixelWidth { get; set; }
        public BitmapSource Source => null;
        public bool IsCached { get; set; }
        public string ImagePath { get; set; }
        public BitmapSource Thumbnail => null;

        public void CacheImage() {
            IsCached = true;
        }
        public IBitmapImage GetCroppedImage(Int32Rect cropRect) {
            // The crop is a new mock sized to the rectangle and already marked cached, whatever
            // this instance's state; a 10×20 rectangle gives a 10×20 image.
            return new MockBitmapImage(cropRect.Width, cropRect.Height) {IsCached = true};
        }
        public Image GetDrawingImage() {
            throw new System.NotImplementedException();
        }
        public Stream GetPixelStream() {
            // Each call returns a fresh empty stream.
            return new MemoryStream();
        }
        public void LoadThumbnail() {
        }
        public void LoadThumbnail(string path) {
        }
        /// <summary>
        /// Returns true only if the flag was set, so a second release in a row returns false.
        /// </summary>
        public bool ReleaseImage() {
            if (IsCached) {
                IsCached = false;
                return true;
            }
            return false;
        }
        public void Save(string path) {
        }
        public void SaveThumbnail(string path) {
        }
    }
}
