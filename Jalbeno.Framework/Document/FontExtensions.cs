using System.Drawing;

namespace Jalbeno.Framework.Document
{
    public static class FontExtensions
    {
        /// <summary>
        /// The style (bold, italic, ...) of the font; regular for none.
        /// </summary>
        public static FontStyle GetFontStyle(this Font font) => font?.Style ?? FontStyle.Regular;
    }
}
