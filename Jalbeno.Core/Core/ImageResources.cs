/*
 * Supplies the program's images as blank 32-bit ARGB bitmaps of the size their name or call gives,
 * with a new bitmap made on each read. The application icon is the exception: it is built once
 * from a 32-pixel blank and kept.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Jalbeno.Core
{
    /// <summary>
    /// The program's images. The pictures are missing, so each is a blank placeholder of its size.
    /// </summary>
    public static partial class ImageResources
    {
        private static Icon s_applicationIcon;

        /// <summary>
        /// The first read builds the icon and stores it in s_applicationIcon, so later reads return
        /// that same instance.
        /// </summary>
        public static Icon ApplicationIcon => s_applicationIcon ?? (s_applicationIcon = CreateIcon(32));

        public static Bitmap Users => Blank(32);

        public static Bitmap CloseWindow_16x16 => Blank(16);

        public static Bitmap Addresslist => Blank(16);
        public static Bitmap NoSearch_8x8 => Blank(8);

        public static Bitmap Lock_8x8 => Blank(8);

        public static Bitmap Manual => Blank(16);

        private static Bitmap Blank(int size)
        {
            return new Bitmap(size, size, PixelFormat.Format32bppArgb);
        }

        internal static Icon CreateIcon(int size)
        {
            // The blank bitmap of the given size becomes an icon through its HICON handle.
            return Icon.FromHandle(Blank(size).GetHicon());
        }
    }
}
