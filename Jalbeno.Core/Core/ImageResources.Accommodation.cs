/*
 * Images as properties of ImageResources; each of these returns Blank(16), which is called again
 * on every read.
 */
using System.Drawing;

namespace Jalbeno.Core
{
    public static partial class ImageResources
    {
        public static Bitmap Add => Blank(16);

        public static Bitmap Contact_16x16 => Blank(16);

        public static Bitmap Today_16x16 => Blank(16);

        public static Bitmap Refresh => Blank(16);

        public static Bitmap GenericPrint => Blank(16);

        public static Bitmap Delete => Blank(16);

        public static Bitmap Edit => Blank(16);
    }
}
