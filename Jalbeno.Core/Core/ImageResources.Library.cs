using System.Drawing;

namespace Jalbeno.Core
{
    /// <summary>
    /// The images of the library pages (blank placeholders).
    /// </summary>
    public static partial class ImageResources
    {
        public static Bitmap gears => Blank(16);

        public static Bitmap ExportToFile_16x16 => Blank(16);

        public static Bitmap PaperClip => Blank(16);

        public static Bitmap PaperClip_12x12 => Blank(12);
    }
}
