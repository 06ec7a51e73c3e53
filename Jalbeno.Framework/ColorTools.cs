using System.Drawing;

namespace Jalbeno.Framework
{
    public static class ColorTools
    {
        /// <summary>
        /// True for an empty or fully transparent colour.
        /// </summary>
        public static bool IsEmptyColor(this Color color) => color.IsEmpty || color.A == 0;
    }
}
