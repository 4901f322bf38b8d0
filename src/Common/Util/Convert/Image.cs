/*
 * Small helpers that turn an image into PNG bytes or scale it; a null image passes through as
 * null.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Common.Util.Convert
{
    /// <summary>画像変換(nullの画像はnullを返す)</summary>
    public static class Image
    {
        /// <summary>PNGのバイト列に変換</summary>
        public static byte[] ImageToBytes(System.Drawing.Image image)
        {
            if (image == null)
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                // ToArray copies the encoded bytes out before the stream is disposed.
                return stream.ToArray();
            }
        }

        public static System.Drawing.Image Resize(System.Drawing.Image image, int width, int height)
        {
            // Stretches the image to exactly width by height without keeping the aspect ratio; the
            // caller owns the new Bitmap and must dispose it.
            return image == null ? null : new Bitmap(image, width, height);
        }

        public static System.Drawing.Image Resize(System.Drawing.Image image, Size size)
        {
            return Resize(image, size.Width, size.Height);
        }
    }
}
