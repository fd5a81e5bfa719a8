/*
 * Wraps an image so callers get both a WPF BitmapSource and a System.Drawing image from one
 * object. It also covers cropping into a new IBitmapImage, caching, loading and saving thumbnails,
 * pixel streams, saving to a path and releasing the image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Torlafen.Common.SystemWrap
{
    internal interface IBitmapImage
    {
        bool IsCached { get; }
        string ImagePath { get; }
        IBitmapImage GetCroppedImage(Int32Rect cropRect);
        double PixelHeight { get; }
        double PixelWidth { get; }
        BitmapSource Source { get; }
        System.Drawing.Image GetDrawingImage();
        BitmapSource Thumbnail { get; }
        void CacheImage();
        Stream GetPixelStream();
        void LoadThumbnail();
        void LoadThumbnail(String path);
        bool ReleaseImage();
        void Save(String path);
        void SaveThumbnail(String path);
    }
}
