using System.Drawing;

namespace Jalbeno.Core
{
    /// <summary>
    /// The icons named by actions (IconId); the pictures are missing, so each is a blank placeholder.
    /// </summary>
    public static class Icons
    {
        public static Bitmap PersonsSearch => new Bitmap(16, 16);

        public static Bitmap Production => new Bitmap(16, 16);

        public static Bitmap ScheduleWith3Person => new Bitmap(16, 16);
    }
}
