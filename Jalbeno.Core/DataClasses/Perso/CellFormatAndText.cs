using System.Drawing;
using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The text of a roster cell with its colours and font style.
    /// </summary>
    public class CellFormatAndText
    {
        public BackAndForeColor Colors { get; set; } = new BackAndForeColor();

        public FontStyle FontStyle { get; set; }

        public string Text { get; set; }
    }
}
