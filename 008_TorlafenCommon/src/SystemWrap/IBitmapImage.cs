/*
 * Abstraction over a bitmap that exposes both a WPF BitmapSource and a System.Drawing Image. It
 * also covers cropping, thumbnails, caching and release, saving to a path, and raw pixel access as
 * a stream.
 */
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Torlafen.Common.SystemWrap
{
    public interface IBitmapImage
    {
        bool IsCached { get; }
        string ImagePath { get; }

        IBitmapImage GetCroppedImage(Int32Rect cropRect);
        double PixelHeight { get; }
        double PixelWidth { get; }
        BitmapSource Source { get; }
        Image GetDrawingImage();
        BitmapSource Thumbnail { get; }

        void CacheImage();

        Stream GetPixelStream();
        void LoadThumbnail();
        void LoadThumbnail(string path);

        bool ReleaseImage();
        void Save(string path);
        void SaveThumbnail(string path);
    }
}
