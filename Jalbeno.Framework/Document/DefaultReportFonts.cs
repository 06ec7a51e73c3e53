using System.Drawing;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// The fonts reports use for their headings.
    /// </summary>
    public static class DefaultReportFonts
    {
        public static Font DefaultHeaderFont => new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
    }
}
