// Stands in for CommonLibrary's image helpers, which can't be had: written from their callers in src/.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CommonLibrary.BaseClasses
{
    public static class ImageExtensions
    {
        /// <summary>
        /// A new bitmap of the given size with the whole image drawn into it.
        /// </summary>
        public static Bitmap Resize(this Image image, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }
    }
}
