using System.Drawing;

namespace Jalbeno.Core
{
    /// <summary>
    /// The images of the department time plan (blank placeholders).
    /// </summary>
    public static partial class ImageResources
    {
        public static Bitmap PersonsRegister => Blank(16);

        public static Bitmap Contract => Blank(16);

        public static Bitmap Filter => Blank(16);

        public static Bitmap GotoToday => Blank(16);

        public static Bitmap ScheduleWith3Person => Blank(16);

        public static Bitmap backcolor => Blank(16);
    }
}
