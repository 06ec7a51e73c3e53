using System;

namespace Jalbeno.Core.Forms
{
    public partial class ViewBase
    {
        /// <summary>
        /// A width in pixels at 96 dpi, scaled to the screen's horizontal resolution.
        /// </summary>
        public int GetDpiAwareX(int value)
        {
            using (var graphics = CreateGraphics())
            {
                return (int)Math.Round(value * graphics.DpiX / 96f);
            }
        }

        /// <summary>
        /// A height in pixels at 96 dpi, scaled to the screen's vertical resolution.
        /// </summary>
        public int GetDpiAwareY(int value)
        {
            using (var graphics = CreateGraphics())
            {
                return (int)Math.Round(value * graphics.DpiY / 96f);
            }
        }
    }
}
