using System.Drawing;

namespace Jalbeno.Core
{
    /// <summary>
    /// The images of the attachment viewers (blank placeholders).
    /// </summary>
    public static partial class ImageResources
    {
        public static Bitmap Person_16x16 => Blank(16);

        public static Bitmap EditGlyph => Blank(16);

        public static Bitmap Empty => Blank(16);
    }
}
